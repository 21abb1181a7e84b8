/*
 * A Label subtype with no members; under Material it becomes a linking TextView.
 */
using Xamarin.Forms;

namespace ConsumerApp.Controls.CustomView
{
    public class CustomLabel : Label
    {
    }
}
