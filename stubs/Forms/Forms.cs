// Stand-in for Xamarin.Forms.Platform.Android's start-up: ExportRendererAttribute, Forms.Init and
// the platform services that Xamarin.Forms Core asks Device for. Registration itself is the real
// Xamarin.Forms Registrar.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }

        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals) { }
    }

    public static class Forms
    {
        /// <summary>Sets Device's platform services and registers every exported renderer of the app.</summary>
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new AndroidPlatformServices();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }
    }

    /// <summary>
    /// The app's assemblies, as an Android app has them all loaded at start: those in the app's
    /// folder that build on Xamarin.Forms.
    /// </summary>
    internal static class AppAssemblies
    {
        private static readonly Lazy<Assembly[]> assemblies = new Lazy<Assembly[]>(() =>
            Directory.GetFiles(AppContext.BaseDirectory, "*.dll")
                .Select(LoadOrNull)
                .Where(assembly => assembly?.GetReferencedAssemblies().Any(name => name.Name == typeof(Element).Assembly.GetName().Name) == true)
                .ToArray());

        /// <summary>Read once: the app's folder does not change while it runs.</summary>
        public static Assembly[] Get() => assemblies.Value;

        private static Assembly LoadOrNull(string path)
        {
            try
            {
                return Assembly.LoadFrom(path);
            }
            catch (BadImageFormatException)
            {
                return null;
            }
        }
    }

    /// <summary>The services that Xamarin.Forms Core asks of the platform; those that the renderers never reach throw NotSupportedException.</summary>
    internal class AndroidPlatformServices : IPlatformServices
    {
        private static readonly Dictionary<NamedSize, double> namedSizes = new Dictionary<NamedSize, double>
        {
            [NamedSize.Default] = 14, [NamedSize.Micro] = 10, [NamedSize.Small] = 14, [NamedSize.Medium] = 17,
            [NamedSize.Large] = 22, [NamedSize.Body] = 16, [NamedSize.Header] = 14, [NamedSize.Title] = 24,
            [NamedSize.Subtitle] = 16, [NamedSize.Caption] = 12,
        };

        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => action();
        public Assembly[] GetAssemblies() => AppAssemblies.Get();
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => namedSizes[size];
        public Color GetNamedColor(string name) => Color.Default;

        public Ticker CreateTicker() => throw new NotSupportedException();
        public string GetHash(string input) => throw new NotSupportedException();
        public string GetMD5Hash(string input) => throw new NotSupportedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) => throw new NotSupportedException();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();
        public void QuitApplication() => throw new NotSupportedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }
}
