/*
 * Restyles the native SearchView of each CustomSearchBarHolder. The Forms background is made
 * transparent, the search plate is tinted with a fixed RGB color, and the magnifier icon gets its
 * own tint and background. Inner views are found through Android's internal ids, looked up by name
 * at run time.
 */
using System;
using Android.Graphics;
using Android.Widget;
using ConsumerApp.Controls.CustomView;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XView = Android.Views.View;

[assembly: ExportRenderer(typeof(CustomSearchBarHolder), typeof(CustomSearchBarHolderRenderer))]
namespace ConsumerApp.Droid.Renderers
{
    class CustomSearchBarHolderRenderer : SearchBarRenderer
    {
        public CustomSearchBarHolderRenderer(Android.Content.Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            try
            {
                base.OnElementChanged(e);

                Element.BackgroundColor = Xamarin.Forms.Color.Transparent;

                var searchView = Control;

                // GetIdentifier returns 0 when the platform lacks the id; FindViewById then gives
                // null and the next call throws, which the catch swallows, skipping every
                // remaining step.
                int plateResourceId = searchView.Context.Resources.GetIdentifier("android:id/search_plate", null, null);
                XView searchPlateView = searchView.FindViewById(plateResourceId);
                // SrcIn keeps the plate background's shape but replaces its pixels with the given
                // color.
                searchPlateView.Background.SetColorFilter(Android.Graphics.Color.Rgb(252, 229, 242), PorterDuff.Mode.SrcIn);

                var searchTextId = searchView.Context.Resources.GetIdentifier("android:id/search_src_text", null, null);
                // The text field is only checked for presence; the icon is styled only when it
                // exists.
                if (searchView.FindViewById(searchTextId) is EditText searchText)
                {
                    var searchIconId = searchView.Context.Resources.GetIdentifier("android:id/search_mag_icon", null, null);
                    ImageView searchIcon = (ImageView)searchView.FindViewById(searchIconId);

                    searchIcon.SetColorFilter(Android.Graphics.Color.Rgb(252, 229, 242));
                    searchIcon.SetBackgroundColor(Android.Graphics.Color.Rgb(230, 0, 126));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
