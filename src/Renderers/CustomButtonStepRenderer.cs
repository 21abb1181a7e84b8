/*
 * Registers a renderer for CustomButtonStep that keeps the stock Android button behaviour.
 */
using Android.Content;
using Android.Widget;
using ConsumerApp.Controls.CustomView;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;

[assembly: ExportRenderer(typeof(CustomButtonStep), typeof(CustomButtonStepRenderer))]
namespace ConsumerApp.Droid.Renderers
{
    public class CustomButtonStepRenderer : ButtonRenderer
    {
        public CustomButtonStepRenderer(Context context) : base(context)
        {

        }

        /// <summary>
        /// Only the base renderer acts here, so the native button looks as ButtonRenderer makes it.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            if (Control != null)
            {
            }
        }

    }
}
