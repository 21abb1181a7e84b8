/*
 * Runs the app's Android renderers on the stub platform: each test builds a Forms element, lets
 * Platform.CreateRendererWithContext pick its renderer through the registrar, and inspects the
 * native control at child 0 of the renderer's view group. xUnit makes a new instance for each
 * test, so Forms.Init and a fresh Context run per test, and turning off parallelisation keeps two
 * tests from setting the shared Device and Registrar statics at once. The enabled and disabled
 * looks are both checked on one button: flipping IsEnabled reaches Control.Enabled, which resets
 * the drawable state, so the state list's Current changes.
 */
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views.InputMethods;
using Android.Widget;
using ConsumerApp.Controls.CustomView;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;
using AViewGroup = Android.Views.ViewGroup;
using PorterDuff = Android.Graphics.PorterDuff;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConsumerApp.Droid.Tests
{
    /// <summary>Each test starts Forms as the app does and lets the registrar pick the renderer.</summary>
    public class RendererTests
    {
        /// <summary>
        /// The expected tint colours for the search bars, built with full alpha.
        /// </summary>
        private static readonly AColor Pink = AColor.Rgb(252, 229, 242);
        private static readonly AColor Magenta = AColor.Rgb(230, 0, 126);
        /// <summary>
        /// A new Context per test also means a new InputMethodManager, so the keyboard and focus
        /// state start cleared in each test.
        /// </summary>
        private readonly Context context = new Context();

        public RendererTests() => Forms.Init(context, null);

        /// <summary>
        /// Gives null when the registrar has no renderer for the element's type and visual, as the
        /// Entry and DatePicker checks rely on.
        /// </summary>
        private IVisualElementRenderer Render(VisualElement element) => Platform.CreateRendererWithContext(element, context);

        /// <summary>
        /// Child 0 is the control that SetNativeControl added; this throws if Render gave null.
        /// </summary>
        private T Native<T>(VisualElement element) where T : AView => (T)((AViewGroup)Render(element).View).GetChildAt(0);

        /// <summary>
        /// Only SearchView child names resolve; any other name gives id 0, which finds a view only
        /// if one has Id 0, and a null result casts to null.
        /// </summary>
        private T Child<T>(AView view, string name) where T : AView =>
            (T)view.FindViewById(context.Resources.GetIdentifier("android:id/" + name, null, null));

        /// <summary>
        /// Throws InvalidCastException unless the renderer set a StateListDrawable; Current is the
        /// first entry whose state set matches the view's enabled state.
        /// </summary>
        private static GradientDrawable Look(AView view) => (GradientDrawable)((StateListDrawable)view.Background).Current;

        /// <summary>
        /// BorderWidth 2.9 is expected to give a 2px stroke (see AssertLook's default), so the
        /// fraction is dropped rather than rounded up to 3; red gives the stroke Rgb(255, 0, 0).
        /// </summary>
        private static CustomButton MaterialButton() =>
            new CustomButton { Visual = VisualMarker.Material, BorderWidth = 2.9, BorderColor = Color.Red, TextColor = Color.White };

        /// <summary>
        /// A null fill means no fill was set, since GradientDrawable.Color stays null until
        /// SetColor; every look must also have a red stroke and 30px corners.
        /// </summary>
        private static void AssertLook(GradientDrawable look, string fill, int stroke = 2)
        {
            Assert.Equal(fill == null ? (AColor?)null : AColor.ParseColor(fill), look.Color);
            Assert.Equal(stroke, look.StrokeWidth);
            Assert.Equal(AColor.Rgb(255, 0, 0), look.StrokeColor);
            Assert.Equal(30, look.CornerRadius);
        }

        [Fact]
        public void MaterialCustomButtonGetsRoundedEnabledAndDisabledLooks()
        {
            var element = MaterialButton();
            var button = Native<Android.Widget.Button>(element);

            // With fill #541969 the enabled look is expected to have 50px side padding and white
            // text, which is 0xFFFFFFFF as an int.
            AssertLook(Look(button), "#541969");
            Assert.Equal((50, 0, 50, 0), (button.PaddingLeft, button.PaddingTop, button.PaddingRight, button.PaddingBottom));
            Assert.Equal(AColor.Rgb(255, 255, 255).ToArgb(), button.CurrentTextColor);
            // Disabling after rendering must switch the same background to the #F0F0F0 look with
            // no new render.
            element.IsEnabled = false;
            AssertLook(Look(button), "#F0F0F0");
        }

        /// <summary>
        /// Both rows set UseGradient; without a BackgroundColor the fill is #91C364, and with
        /// #123456 that colour wins.
        /// </summary>
        [Theory]
        [InlineData(true, null, "#91C364")]
        [InlineData(true, "#123456", "#123456")]
        public void EnabledFillIsBackgroundColorElseTheUseGradientColour(bool useGradient, string background, string fill)
        {
            var element = MaterialButton();
            element.UseGradient = useGradient;
            if (background != null)
                element.BackgroundColor = Color.FromHex(background);

            AssertLook(Look(Native<Android.Widget.Button>(element)), fill);
        }

        [Fact]
        public void MaterialButtonThatIsNoCustomButtonStaysUnstyled()
        {
            // A stock Button with the Material visual and a border gets no background and no
            // padding, so the styling depends on the CustomButton type.
            var button = Native<Android.Widget.Button>(new Xamarin.Forms.Button { Visual = VisualMarker.Material, BorderWidth = 3 });

            Assert.Null(button.Background);
            Assert.Equal(0, button.PaddingLeft);
        }

        [Fact]
        public void MaterialImageButtonGetsOnlyARoundedStroke()
        {
            // With an image the look has no fill but keeps the 2px red stroke, and the padding
            // becomes 10 on every side.
            var element = MaterialButton();
            element.ImageSource = "icon.png";
            var button = Native<Android.Widget.Button>(element);

            AssertLook(Look(button), null);
            Assert.Equal((10, 10, 10, 10), (button.PaddingLeft, button.PaddingTop, button.PaddingRight, button.PaddingBottom));
        }

        [Fact]
        public void BorderChangesAfterRenderingUpdateTheEnabledLookOnly()
        {
            var element = MaterialButton();
            var button = Native<Android.Widget.Button>(element);

            // Changes made after rendering: BorderWidth 5 reaches the enabled stroke, but
            // BorderRadius 12 leaves the corners at 30.
            element.BorderWidth = 5;
            element.BorderRadius = 12;
            AssertLook(Look(button), "#541969", 5);
            element.BorderColor = Color.Blue;
            Assert.Equal(AColor.Rgb(0, 0, 255), Look(button).StrokeColor);
            // The disabled look still has a 2px red stroke, so the border changes above reached
            // only the enabled look.
            element.IsEnabled = false;
            AssertLook(Look(button), "#F0F0F0");
        }

        [Fact]
        public void BorderChangesLeaveAnImageButtonsStroke()
        {
            var element = MaterialButton();
            element.ImageSource = "icon.png";
            var button = Native<Android.Widget.Button>(element);

            // The image button's stroke stays 2px after BorderWidth changes to 5.
            element.BorderWidth = 5;
            AssertLook(Look(button), null);
        }

        [Fact]
        public void CustomButtonStepKeepsTheStockButtonLook()
        {
            // A renderer of its own, yet the native button has a null background and only the
            // copied text.
            var renderer = Render(new CustomButtonStep { Text = "Next" });

            Assert.IsType<CustomButtonStepRenderer>(renderer);
            var button = (Android.Widget.Button)((AViewGroup)renderer.View).GetChildAt(0);
            Assert.Equal("Next", button.Text);
            Assert.Null(button.Background);
        }

        [Fact]
        public void EntryAndDatePickerGetCustomRenderersOnlyUnderMaterial()
        {
            Assert.IsType<CustomEntryRenderer>(Render(new Entry { Visual = VisualMarker.Material }));
            Assert.IsType<CustomDatePickerRenderer>(Render(new DatePicker { Visual = VisualMarker.Material }));
            // At the default visual, Render returns null, so the registrar holds no renderer for
            // these types.
            Assert.Null(Render(new Entry()));
            Assert.Null(Render(new DatePicker()));
        }

        [Fact]
        public void MaterialCustomLabelBecomesALinkingTextView()
        {
            var label = new CustomLabel
            {
                Visual = VisualMarker.Material,
                Text = "See www.example.com, write to info@example.com or call +41 44 123 45 67",
                TextColor = Color.Blue,
                FontSize = 18,
            };
            var text = Native<TextView>(label);

            // -2 is WrapContent for both width and height.
            Assert.Equal((-2, -2), (text.LayoutParameters.Width, text.LayoutParameters.Height));
            Assert.Equal(label.Text, text.Text);
            Assert.Equal(AColor.Rgb(0, 0, 255).ToArgb(), text.CurrentTextColor);
            Assert.Equal((ComplexUnitType.Dip, 18f), (text.TextSizeUnit, text.TextSize));
            // Each kind of link is expected with its scheme; the phone number loses its spaces, so
            // "+41 44 123 45 67" becomes tel:+41441234567.
            Assert.Equal(new[] { "http://www.example.com", "mailto:info@example.com", "tel:+41441234567" }, text.GetUrls().Select(url => url.URL));
        }

        [Fact]
        public void PickerLosesItsUnderlineMarginsAndPadding()
        {
            // The renderer view itself must be a CustomPickerRenderer, and its edit text must have
            // no background.
            var renderer = (AViewGroup)Render(new Picker()).View;
            var edit = (EditText)renderer.GetChildAt(0);

            Assert.IsType<CustomPickerRenderer>(renderer);
            Assert.Null(edit.Background);
            foreach (var view in new AView[] { renderer, edit })
            {
                // Both the renderer and the edit text need MarginLayoutParams; plain LayoutParams
                // would make this cast throw.
                var margins = (AViewGroup.MarginLayoutParams)view.LayoutParameters;
                Assert.Equal((0, 0, 0, 0), (margins.LeftMargin, margins.TopMargin, margins.RightMargin, margins.BottomMargin));
                Assert.Equal((0, 0, 0, 0), (view.PaddingLeft, view.PaddingTop, view.PaddingRight, view.PaddingBottom));
            }
        }

        [Fact]
        public void SearchBarHolderTintsPlateAndMagnifier()
        {
            var element = new CustomSearchBarHolder { BackgroundColor = Color.Red };
            var search = Native<SearchView>(element);
            var magnifier = Child<ImageView>(search, "search_mag_icon");

            // The renderer is expected to reset the element's red BackgroundColor to Transparent.
            Assert.Equal(Color.Transparent, element.BackgroundColor);
            Assert.Equal((Pink, PorterDuff.Mode.SrcIn), FilterOf(Child<AView>(search, "search_plate").Background.ColorFilter));
            Assert.Equal(Pink, magnifier.ColorFilter.Color);
            // The magnifier gets a pink filter over a magenta ColorDrawable background.
            Assert.Equal(Magenta, ((ColorDrawable)magnifier.Background).Color);
        }

        [Theory]
        [InlineData("", true)]
        [InlineData("shoes", false)]
        public void SearchBarHidesItsPlateAndFocusesOnlyWhenEmpty(string text, bool focused)
        {
            // "" expects focus, FocusedByDefault and a shown keyboard, while "shoes" expects none
            // of them; in the stub the keyboard shows only for a focused EditText.
            var element = new CustomSearchBar { Text = text, BackgroundColor = Color.Red };
            var search = Native<SearchView>(element);
            var searchText = Child<EditText>(search, "search_src_text");
            var clear = Child<ImageView>(search, "search_close_btn");

            Assert.Equal(Color.Transparent, element.BackgroundColor);
            // The plate is hidden by a transparent SrcIn filter, and the magnifier loses its
            // drawable.
            Assert.Equal((AColor.Transparent, PorterDuff.Mode.SrcIn), FilterOf(Child<AView>(search, "search_plate").Background.ColorFilter));
            Assert.Null(Child<ImageView>(search, "search_mag_icon").Drawable);
            Assert.Equal(focused, searchText.IsFocused);
            Assert.Equal(focused, searchText.FocusedByDefault);
            Assert.Equal(focused, ((InputMethodManager)context.GetSystemService(Context.InputMethodService)).IsSoftInputShown);
            // The clear button gets a white filter over a magenta background.
            Assert.Equal(AColor.Rgb(255, 255, 255), clear.ColorFilter.Color);
            Assert.Equal(Magenta, ((ColorDrawable)clear.Background).Color);
        }

        [Fact]
        public void SwitchCellTitleTakesTheMainColour()
        {
            var cell = new SwitchCell { Text = "Notifications" };
            var view = (LinearLayout)Registrar.Registered.GetHandlerForObject<CellRenderer>(cell).GetCell(cell, null, null, context);
            // Child 1 of the cell is the text layout, and its child 0 is the title.
            var title = (TextView)((LinearLayout)view.GetChildAt(1)).GetChildAt(0);

            Assert.Equal("Notifications", title.Text);
            // The title colour is #541969, the same colour as the Material button's enabled fill.
            Assert.Equal(AColor.ParseColor("#541969").ToArgb(), title.CurrentTextColor);
        }

        /// <summary>
        /// Packs the filter into a tuple so one Assert.Equal checks both colour and mode.
        /// </summary>
        private static (AColor, PorterDuff.Mode) FilterOf(Android.Graphics.PorterDuffColorFilter filter) => (filter.Color, filter.Mode);
    }
}
