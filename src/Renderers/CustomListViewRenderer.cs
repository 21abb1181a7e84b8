/*
 * Subclasses the list view renderer with no changes; no ExportRenderer attribute here registers it
 * for any element.
 */
using Android.Content;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ConsumerApp.Droid.Renderers
{
    class CustomListViewRenderer : ListViewRenderer
    {
        public CustomListViewRenderer(Context context) : base(context) { }

    }
}
