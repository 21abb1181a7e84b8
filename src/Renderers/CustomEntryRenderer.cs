/*
 * Registers an Entry renderer for the Material visual that adds nothing, so Material entries get
 * the base EntryRenderer's look.
 */
using Android.Content;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(CustomEntryRenderer), new[] { typeof(VisualMarker.MaterialVisual) })]
namespace ConsumerApp.Droid.Renderers
{
    class CustomEntryRenderer : EntryRenderer
    {
        public CustomEntryRenderer(Context context) : base(context) { }
    }
}
