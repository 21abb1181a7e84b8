/*
 * Strips the default background, margins and padding from each Picker's native control when the
 * renderer first attaches, so the picker sits flush in its Forms layout.
 */
using Android.Graphics.Drawables;
using Android.Views;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Picker), typeof(CustomPickerRenderer))]
namespace ConsumerApp.Droid.Renderers
{
    class CustomPickerRenderer : PickerRenderer
    {
        public CustomPickerRenderer(Android.Content.Context context) : base(context) { }

        public static void Init()
        {
        }
        protected override void OnElementChanged(ElementChangedEventArgs<Picker> e)
        {
            base.OnElementChanged(e);
            // Runs only on first attach, not when the renderer is handed a new element later.
            if (e.OldElement == null)
            {
                Control.Background = null;

                // Copies the control's current layout params so width and height survive while
                // margins are zeroed; the renderer view and the control then share this one
                // instance.
                ViewGroup.MarginLayoutParams marginParams = new ViewGroup.MarginLayoutParams(Control.LayoutParameters);
                marginParams.SetMargins(0, 0, 0, 0);
                LayoutParameters = marginParams;
                Control.LayoutParameters = marginParams;
                Control.SetPadding(0, 0, 0, 0);

                SetPadding(0, 0, 0, 0);
            }
        }

    }
}
