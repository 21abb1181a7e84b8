/*
 * A SearchBar subtype with no members; its renderer tints the plate and the magnifier.
 */
using Xamarin.Forms;

namespace ConsumerApp.Controls.CustomView
{
    public class CustomSearchBarHolder : SearchBar
    {
    }
}
