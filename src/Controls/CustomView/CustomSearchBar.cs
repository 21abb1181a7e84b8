/*
 * A SearchBar subtype with no members; its renderer hides the magnifier and plate.
 */
using Xamarin.Forms;

namespace ConsumerApp.Controls.CustomView
{
    public class CustomSearchBar : SearchBar
    {
    }
}
