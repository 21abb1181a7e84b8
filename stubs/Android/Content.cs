// Stand-in for Mono.Android's Android.Content (Context), Android.Content.Res (Resources),
// Android.Views.InputMethods (the keyboard) and Android.Support.V4's ResourcesCompat.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content.Res;
using Android.Graphics;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        public const string InputMethodService = "input_method";

        private InputMethodManager inputMethodManager;

        public Resources Resources { get; } = new Resources();

        /// <summary>The view that holds focus in this context's window.</summary>
        internal View FocusedView { get; set; }

        public Java.Lang.Object GetSystemService(string name) =>
            name == InputMethodService ? inputMethodManager ??= new InputMethodManager() : null;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        private const string AppColors = "Resources/values/colors.xml";

        public class Theme : Java.Lang.Object
        {
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        /// <summary>Knows "android:id/NAME" for SearchView's own children; 0 for any other name.</summary>
        public int GetIdentifier(string name, string defType, string defPackage) =>
            name.StartsWith("android:id/") ? SearchView.ChildId(name.Substring("android:id/".Length)) : 0;

        /// <summary>
        /// Resolves an app colour as aapt and Android do together: its name from the app's
        /// Resource.Color constants, its value from the app's Resources/values/colors.xml.
        /// </summary>
        public Color GetColor(int id, Theme theme)
        {
            var name = Xamarin.Forms.AppAssemblies.Get()
                .SelectMany(assembly => assembly.GetExportedTypes())
                .Where(type => type.Name == "Color" && type.DeclaringType?.Name == "Resource")
                .SelectMany(type => type.GetFields(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(field => field.IsLiteral && id.Equals(field.GetRawConstantValue()))?.Name;
            var value = name == null ? null : XDocument.Load(Path.Combine(AppContext.BaseDirectory, AppColors)).Root
                .Elements("color").FirstOrDefault(color => (string)color.Attribute("name") == name)?.Value;
            return value != null ? Color.ParseColor(value.Trim()) : throw new NotFoundException($"Color resource ID #0x{id:x}");
        }
    }
}

namespace Android.Support.V4.Content.Res
{
    public static class ResourcesCompat
    {
        public static int GetColor(Resources res, int id, Resources.Theme theme) => res.GetColor(id, theme);
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2,
    }

    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2,
    }

    public class InputMethodManager : Java.Lang.Object
    {
        /// <summary>Whether the soft keyboard is on screen.</summary>
        public bool IsSoftInputShown { get; private set; }

        /// <summary>Shows the keyboard only for a text field that holds focus.</summary>
        public bool ShowSoftInput(View view, ShowFlags flags)
        {
            if (!(view is EditText) || !view.IsFocused)
                return false;
            IsSoftInputShown = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;
    }
}
