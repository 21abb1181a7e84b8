/*
 * Restyles the native SearchView of each CustomSearchBar and opens the keyboard when the bar
 * starts empty. The plate is tinted transparent, hiding its background, the magnifier icon is
 * cleared, and the close button is recolored. Inner views are found through Android's internal
 * ids, looked up by name. Any failure along the way is caught and ignored, skipping the steps
 * after it.
 */
using System;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using ConsumerApp.Controls.CustomView;
using ConsumerApp.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using XContext = Android.Content.Context;
using XView = Android.Views.View;

[assembly: ExportRenderer(typeof(CustomSearchBar), typeof(CustomSearchBarRenderer))]
namespace ConsumerApp.Droid.Renderers
{
    class CustomSearchBarRenderer : SearchBarRenderer
    {
        public CustomSearchBarRenderer(Android.Content.Context context) : base(context) { }

        protected override void OnElementChanged(ElementChangedEventArgs<SearchBar> e)
        {
            try
            {
                base.OnElementChanged(e);

                Element.BackgroundColor = Xamarin.Forms.Color.Transparent;

                var searchView = Control;

                int plateResourceId = searchView.Context.Resources.GetIdentifier("android:id/search_plate", null, null);
                XView searchPlateView = searchView.FindViewById(plateResourceId);
                // Transparent with SrcIn makes every pixel of the plate background transparent.
                searchPlateView.Background.SetColorFilter(Android.Graphics.Color.Transparent, PorterDuff.Mode.SrcIn);

                var searchTextId = searchView.Context.Resources.GetIdentifier("android:id/search_src_text", null, null);
                if (searchView.FindViewById(searchTextId) is EditText searchText)
                {
                    var searchIconId = searchView.Context.Resources.GetIdentifier("android:id/search_mag_icon", null, null);
                    ImageView searchIcon = (ImageView)searchView.FindViewById(searchIconId);

                    // Clearing the drawable keeps the icon view in the layout but shows nothing in
                    // it.
                    searchIcon.SetImageDrawable(null);

                    // Focus and keyboard are requested only for an empty field, e.g. a bar created
                    // with preset text opens without the keyboard.
                    if (Extension.IsNullOrEmpty(searchText.Text))
                    {
                        searchText.RequestFocus();
                        Control.RequestFocus();
                        // The keyboard is requested twice, first with ShowSoftInput and then with
                        // ToggleSoftInput, which flips the keyboard's current visibility.
                        InputMethodManager inputManager = (InputMethodManager)Control.Context.GetSystemService(XContext.InputMethodService);

                        inputManager.ShowSoftInput(Control, ShowFlags.Forced);
                        inputManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);

                        searchText.FocusedByDefault = true;
                    }

                    // The clear button is styled whether or not the text was empty.
                    var clearBtnId = searchView.Context.Resources.GetIdentifier("android:id/search_close_btn", null, null);
                    ImageView clearBtn = (ImageView)searchView.FindViewById(clearBtnId);

                    clearBtn.SetColorFilter(Android.Graphics.Color.White);
                    clearBtn.SetBackgroundColor(Android.Graphics.Color.Rgb(230, 0, 126));
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
