using Xamarin.Forms;

namespace ConsumerApp.Controls.CustomView
{
    /// <summary>
    /// A Button whose Material renderer fills it with one of two colours, picked by UseGradient.
    /// </summary>
    public class CustomButton : Button
    {
        public static readonly BindableProperty UseGradientProperty =
            BindableProperty.Create(nameof(UseGradient), typeof(bool), typeof(CustomButton), false);

        public bool UseGradient
        {
            get => (bool)GetValue(UseGradientProperty);
            set => SetValue(UseGradientProperty, value);
        }
    }
}
