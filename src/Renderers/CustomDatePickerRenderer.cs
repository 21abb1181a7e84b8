/*
 * Registers a DatePicker renderer for the Material visual that adds nothing to DatePickerRenderer,
 * so Material date pickers get the base renderer's look.
 */
using Android.Content;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DatePicker), typeof(CustomDatePickerRenderer), new[] { typeof(VisualMarker.MaterialVisual) })]
namespace ConsumerApp.Droid.Renderers
{
    class CustomDatePickerRenderer : DatePickerRenderer
    {
        public CustomDatePickerRenderer(Context context) : base(context) { }
    }
}
