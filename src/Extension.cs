/*
 * One static helper, forwarding to string.IsNullOrEmpty: true for null or "".
 */
namespace ConsumerApp
{
    public static class Extension
    {
        public static bool IsNullOrEmpty(string value) => string.IsNullOrEmpty(value);
    }
}
