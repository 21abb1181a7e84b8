/*
 * Swaps the native view of each CustomLabel under the Material visual for a new TextView that
 * turns web addresses, emails, phone numbers and map addresses in its text into links. Text, color
 * and font size are copied once, when the element is attached.
 */
using Android.Content;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using ConsumerApp.Droid.Renderers;
using Android.Util;
using ConsumerApp.Controls.CustomView;

[assembly: ExportRenderer(typeof(CustomLabel), typeof(CustomLabelRenderer), new[] { typeof(VisualMarker.MaterialVisual) })]
namespace ConsumerApp.Droid.Renderers
{
    class CustomLabelRenderer : LabelRenderer
    {
        public CustomLabelRenderer(Context context) : base(context)
        {

        }

        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);

            var label = (CustomLabel)Element;

            // Element is null when the renderer is being detached, so there is nothing to build.
            if (label == null)
                return;

            TextView textView = new TextView(Context);
            textView.LayoutParameters = new Android.Views.ViewGroup.LayoutParams(Android.Views.ViewGroup.LayoutParams.WrapContent, Android.Views.ViewGroup.LayoutParams.WrapContent);

            textView.SetTextColor(label.TextColor.ToAndroid());
            textView.AutoLinkMask = Android.Text.Util.MatchOptions.All;
            textView.Text = label.Text;
            // FontSize is applied in dip units, e.g. 14 becomes 14 dp.
            textView.SetTextSize(ComplexUnitType.Dip, (float)label.FontSize);
            SetNativeControl(textView);
        }
    }
}
