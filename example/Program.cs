// The host's part: start Xamarin.Forms on Android, let the registrar pick each element's renderer,
// and print what each native view shows.
using System;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Android.Widget;
using ConsumerApp.Controls.CustomView;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AView = Android.Views.View;
using PorterDuffColorFilter = Android.Graphics.PorterDuffColorFilter;

// One Context serves every renderer here, so focus and keyboard state left by one element stay
// visible when a later one is described.
var context = new Context();
// This must run before any rendering: it fills the registrar from the exported renderers, and
// without it no handler is found for any element.
Forms.Init(context, null);

// Reads back what the renderers left on the native view: for a search view its plate filter,
// magnifier, text focus and keyboard; for a text view its text, its colour as eight hex digits,
// its links, the look its state list shows now, its background type and its padding.
string Describe(AView view) => view switch
{
    SearchView search => $"plate filter {Filter(search.FindViewById(Id("search_plate")).Background.ColorFilter)}, " +
        $"magnifier {(((ImageView)search.FindViewById(Id("search_mag_icon"))).Drawable == null ? "removed" : "shown")}, " +
        $"text field focused {search.FindViewById(Id("search_src_text")).IsFocused}, " +
        $"keyboard {((InputMethodManager)context.GetSystemService(Context.InputMethodService)).IsSoftInputShown}",
    TextView text => $"{text.GetType().Name} \"{text.Text}\" colour #{text.CurrentTextColor:X8}" +
        string.Concat(text.GetUrls().Select(url => ", link " + url.URL)) +
        (text.Background is StateListDrawable state && state.Current is GradientDrawable look
            ? $", fill {look.Color}, stroke {look.StrokeWidth}px {look.StrokeColor}, corners {look.CornerRadius}px" : "") +
        $", background {text.Background?.GetType().Name ?? "none"}, padding {text.PaddingLeft},{text.PaddingTop},{text.PaddingRight},{text.PaddingBottom}",
    _ => view.GetType().Name,
};
// Only names of the search view's own children resolve; any other name gives 0.
int Id(string name) => context.Resources.GetIdentifier("android:id/" + name, null, null);
string Filter(PorterDuffColorFilter filter) => $"{filter.Color} {filter.Mode}";

VisualElement[] elements =
{
    new CustomButton { Text = "Pay", Visual = VisualMarker.Material, BorderWidth = 2, BorderColor = Color.White, TextColor = Color.White, UseGradient = true },
    new CustomButtonStep { Text = "Next step" },
    new CustomLabel { Text = "Visit www.example.com", Visual = VisualMarker.Material, TextColor = Color.Black },
    new Picker(),
    new CustomSearchBarHolder(),
    new CustomSearchBar(),
    new Entry { Visual = VisualMarker.Material },
    new DatePicker { Visual = VisualMarker.Material },
};
foreach (var element in elements)
{
    var renderer = Platform.CreateRendererWithContext(element, context);
    // The renderer is itself a view group, and its first child is the native control that
    // SetNativeControl added.
    var native = ((Android.Views.ViewGroup)renderer.View).GetChildAt(0);
    Console.WriteLine($"{element.GetType().Name}: {renderer.GetType().Name}: {Describe(native)}");
}

var cell = new SwitchCell { Text = "Notifications" };
// A cell is not a visual element, so its renderer is taken from the registrar directly; child 1 of
// the returned layout is the text layout, and that layout's child 0 is the title.
var cellView = (LinearLayout)Registrar.Registered.GetHandlerForObject<CellRenderer>(cell).GetCell(cell, null, null, context);
Console.WriteLine($"SwitchCell: {Describe(((LinearLayout)cellView.GetChildAt(1)).GetChildAt(0))}");
