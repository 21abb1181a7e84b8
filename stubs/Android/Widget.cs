// Stand-in for Mono.Android's Android.Widget and Android.Text: the native views that the stock
// renderers make (TextView, EditText, Button, ImageView, LinearLayout, SearchView, ListView) and
// the links that a TextView finds in its text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text.Style;
using Android.Text.Util;
using Android.Util;
using Android.Views;

namespace Android.Text.Util
{
    [Flags]
    public enum MatchOptions
    {
        WebUrls = 1,
        EmailAddresses = 2,
        PhoneNumbers = 4,
        /// <summary>
        /// No pattern in this stub handles MapAddresses, so the flag finds no links, unlike
        /// Android's Linkify, which looks for map addresses.
        /// </summary>
        MapAddresses = 8,
        All = 15,
    }
}

namespace Android.Text.Style
{
    public class URLSpan : Java.Lang.Object
    {
        public URLSpan(string url)
        {
            URL = url;
        }

        public string URL { get; }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        private static readonly (MatchOptions Kind, Regex Pattern, Func<string, string> Url)[] linkKinds =
        {
            (MatchOptions.WebUrls, new Regex(@"\b(https?://)?([A-Za-z0-9-]+\.)+[A-Za-z]{2,}(/[^\s]*)?", RegexOptions.IgnoreCase),
                link => Regex.IsMatch(link, "^https?://", RegexOptions.IgnoreCase) ? link : "http://" + link),
            (MatchOptions.EmailAddresses, new Regex(@"[A-Za-z0-9._%+-]+@([A-Za-z0-9-]+\.)+[A-Za-z]{2,}"), link => "mailto:" + link),
            (MatchOptions.PhoneNumbers, new Regex(@"\+?\(?\d(?:[ ().-]{0,2}\d){6,}"), link => "tel:" + Regex.Replace(link, @"[^\d+]", "")),
        };

        private string text = "";
        private URLSpan[] urls = new URLSpan[0];

        public TextView(Context context) : base(context) { }

        public MatchOptions AutoLinkMask { get; set; }
        public int CurrentTextColor { get; private set; }
        public float TextSize { get; private set; }
        public ComplexUnitType TextSizeUnit { get; private set; }

        /// <summary>Assigning the text finds the links that AutoLinkMask asks for.</summary>
        public string Text
        {
            get => text;
            set
            {
                text = value ?? "";
                urls = FindLinks(text, AutoLinkMask);
            }
        }

        public URLSpan[] GetUrls() => urls;

        public void SetTextColor(Color color) => CurrentTextColor = color;

        /// <summary>
        /// Android's TextView converts the size to pixels, and TextSize then returns pixels. This
        /// stub keeps the raw size and its unit unchanged.
        /// </summary>
        public void SetTextSize(ComplexUnitType unit, float size)
        {
            TextSizeUnit = unit;
            TextSize = size;
        }

        /// <summary>Where links overlap, the one that starts first (then the longer) wins.</summary>
        private static URLSpan[] FindLinks(string text, MatchOptions mask)
        {
            var found = new List<URLSpan>();
            var end = 0;
            var matches = linkKinds.Where(kind => mask.HasFlag(kind.Kind))
                .SelectMany(kind => kind.Pattern.Matches(text).Select(match => (Match: match, kind.Url)))
                .OrderBy(link => link.Match.Index).ThenByDescending(link => link.Match.Length);
            foreach (var (match, url) in matches)
            {
                if (match.Index < end)
                    continue;
                found.Add(new URLSpan(url(match.Value)));
                end = match.Index + match.Length;
            }
            return found.ToArray();
        }
    }

    public class EditText : TextView
    {
        /// <summary>A text field takes focus, and the theme gives it an underline background.</summary>
        public EditText(Context context) : base(context)
        {
            Focusable = true;
            Background = new GradientDrawable();
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        public Drawable Drawable { get; private set; }
        public PorterDuffColorFilter ColorFilter { get; private set; }

        public void SetImageDrawable(Drawable drawable) => Drawable = drawable;

        public void SetColorFilter(Color color) => ColorFilter = new PorterDuffColorFilter(color, PorterDuff.Mode.SrcAtop);
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }
    }

    /// <summary>
    /// Holds the magnifier and the search plate, which holds the text field and the clear button,
    /// each under its framework id.
    /// </summary>
    public class SearchView : LinearLayout
    {
        private static readonly string[] childNames = { "search_plate", "search_src_text", "search_mag_icon", "search_close_btn" };
        private readonly EditText searchText;

        public SearchView(Context context) : base(context)
        {
            searchText = new EditText(context) { Id = ChildId("search_src_text") };
            var plate = new LinearLayout(context) { Id = ChildId("search_plate"), Background = new GradientDrawable() };
            var magnifier = new ImageView(context) { Id = ChildId("search_mag_icon") };
            magnifier.SetImageDrawable(new GradientDrawable());
            plate.AddView(searchText);
            plate.AddView(new ImageView(context) { Id = ChildId("search_close_btn") });
            AddView(magnifier);
            AddView(plate);
        }

        /// <summary>
        /// These ids are this stub's own fixed numbers, not the framework's resource ids. A name
        /// outside the list gives 0.
        /// </summary>
        internal static int ChildId(string name) => Array.IndexOf(childNames, name) is var index && index >= 0 ? 0x01020300 + index : 0;

        /// <summary>
        /// The submit argument is ignored here. Android's SearchView submits the query when it is
        /// true.
        /// </summary>
        public void SetQuery(string query, bool submit) => searchText.Text = query;

        /// <summary>Focus goes to the text field.</summary>
        public override bool RequestFocus() => searchText.RequestFocus();
    }
}
