/*
 * Replaces the background of Forms buttons drawn with the Material visual with a rounded, stroked
 * drawable that changes with the enabled state. OnElementChanged builds the drawables when an
 * element is attached and keeps the enabled-state one in _normal. OnElementPropertyChanged later
 * edits _normal in place when border properties change. Buttons with an image get a transparent,
 * stroke-only shape instead of a fill. Every exception in both methods is caught and ignored, so a
 * failure part-way leaves the styling applied up to that point.
 */
using ConsumerApp.Controls.CustomView;
using ConsumerApp.Droid.Renderers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Button = Xamarin.Forms.Button;
using Color = Android.Graphics.Color;

[assembly: ExportRenderer(typeof(Button), typeof(CustomButtonRenderer), new[] { typeof(VisualMarker.MaterialVisual) })]
namespace ConsumerApp.Droid.Renderers
{
    using global::Android.Graphics.Drawables;
    class CustomButtonRenderer : ButtonRenderer
    {
        /// <summary>
        /// Corner radius for SetCornerRadius, which takes pixels, so the visible rounding varies
        /// with screen density.
        /// </summary>
        private const int borderRadius = 30;
        /// <summary>
        /// Enabled-state drawable, and the only one OnElementPropertyChanged touches later.
        /// </summary>
        private GradientDrawable _normal;
        private GradientDrawable _disabled;

        public CustomButtonRenderer(Android.Content.Context context) : base(context) { }
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);

            try
            {
                if (Control != null)
                {
                    var button = e.NewElement;

                    if (button.Image == null)
                    {
                        // Only a CustomButton gets past here: for any other Button the as-cast
                        // gives null, reading UseGradient throws, and the catch below swallows it.
                        var customButton = button as CustomButton;
                        var fillColor = "#91C364";
                        if (!customButton.UseGradient)
                        {
                            fillColor = "#541969";
                        }
                        button.TextColor = customButton.TextColor;
                        _normal = new GradientDrawable();
                        // Xamarin.Forms reports an unset BackgroundColor as Color.Default, whose
                        // components are all -1, so the fill falls back to the hex chosen above;
                        // e.g. a CustomButton with UseGradient false and no background gets
                        // #541969.
                        if (button.BackgroundColor.R == -1 && button.BackgroundColor.G == -1 && button.BackgroundColor.B == -1)
                            _normal.SetColor(Color.ParseColor(fillColor));
                        else
                            _normal.SetColor(button.BackgroundColor.ToAndroid());
                        _normal.SetStroke(((int)button.BorderWidth), button.BorderColor.ToAndroid());
                        _normal.SetCornerRadius(borderRadius);

                        _disabled = new GradientDrawable();
                        _disabled.SetColor(Color.ParseColor("#F0F0F0"));
                        _disabled.SetStroke((int)button.BorderWidth, button.BorderColor.ToAndroid());
                        _disabled.SetCornerRadius(borderRadius);

                        Android.Graphics.Drawables.StateListDrawable state = new Android.Graphics.Drawables.StateListDrawable();
                        // A StateListDrawable uses the first entry whose states match, so the
                        // disabled entry (a negated StateEnabled means not enabled) must come
                        // before the empty-state entry, which matches every state.
                        state.AddState(new int[] { -global::Android.Resource.Attribute.StateEnabled }, _disabled);
                        state.AddState(new int[] { }, _normal);
                        // Padding is in pixels: 50 left and right, keeping the current top and
                        // bottom.
                        Control?.SetPadding(50, Control.PaddingTop, 50, Control.PaddingBottom);
                        Control.SetTextColor(customButton.TextColor.ToAndroid());
                        Control.SetBackground(state);
                    }
                    else
                    {
                        // Image buttons get a shape with a stroke but no fill, so the image shows
                        // through on a transparent background.
                        _normal = new GradientDrawable();
                        _normal.SetStroke(((int)button.BorderWidth), button.BorderColor.ToAndroid());
                        _normal.SetCornerRadius(borderRadius);

                        Android.Graphics.Drawables.StateListDrawable state = new Android.Graphics.Drawables.StateListDrawable();
                        state.AddState(new int[] { }, _normal);

                        Control.SetPadding(10, 10, 10, 10);
                        Control.SetBackgroundColor(Color.Transparent);
                        Control.SetBackground(state);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            try
            {
                var button = (Button)sender;

                // Property changes reach the drawable only for buttons without an image whose
                // _normal was built on attach.
                if (button.Image == null)
                {
                    if (_normal != null)
                    {
                        if (e.PropertyName == "BorderRadius")
                        {
                            // A BorderRadius change re-applies the fixed constant, so the
                            // element's own radius never reaches the drawable.
                            _normal.SetCornerRadius(borderRadius);
                        }

                        if (e.PropertyName == "BorderWidth" || e.PropertyName == "BorderColor")
                        {
                            // Only the enabled-state drawable is restroked; _disabled keeps the
                            // width and color set in OnElementChanged.
                            _normal.SetStroke((int)button.BorderWidth, button.BorderColor.ToAndroid());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
