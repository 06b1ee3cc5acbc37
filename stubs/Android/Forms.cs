// Stand-in for what Xamarin.Forms.Platform.Android gives the app: Forms.Init and Forms.Context,
// FormsAppCompatActivity with LoadApplication, and Xamarin.Forms' platform services set through
// its own hooks, all played by the phone stand-in (PhoneStandIn.Phone).
using System;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using PhoneStandIn;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            Device.PlatformServices = new PhonePlatformServices();
            Device.Info = new PhoneDeviceInfo();
            DependencyService.Register<ISystemResourcesProvider, PhoneSystemResources>();
        }
    }

    class PhoneSystemResources : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary, so the Device.Styles keys resolve to nothing here, unlike
        /// Xamarin.Forms on Android, which fills them from the device's text styles.
        /// </summary>
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class PhoneDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// Fixed sizes whatever the device; Xamarin.Forms on Android reads them from the display.
        /// </summary>
        public override Size PixelScreenSize => new Size(1080, 1920);
        public override Size ScaledScreenSize => new Size(360, 640);
        public override double ScalingFactor => 3;
    }

    // Animations finish at once: each tick tells every running animation that its whole length
    // has passed.
    class PhoneTicker : Ticker
    {
        bool running;

        protected override void EnableTimer()
        {
            running = true;
            Phone.Post(() =>
            {
                while (running) SendSignals(int.MaxValue / 2);
            });
        }

        protected override void DisableTimer() => running = false;
    }

    // The app's own storage (UriImageSource keeps its cache there), a folder in FilesDir.
    class PhoneStorage : IIsolatedStorageFile
    {
        static string Full(string path) => Path.Combine(Phone.FilesDir, "store", path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    class PhonePlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => Phone.IsInvokeRequired;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Always Light here; Xamarin.Forms on Android follows the system's night mode.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Phone.Post(action);
        public Ticker CreateTicker() => new PhoneTicker();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "");
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;
        /// <summary>
        /// Gives a null stream for every URI, where Xamarin.Forms downloads it.
        /// </summary>
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Task.FromResult<Stream>(null);
        public IIsolatedStorageFile GetUserStoreForApplication() => new PhoneStorage();
        /// <summary>
        /// A fixed 100 x 20 for every view and every constraint, where Xamarin.Forms measures the
        /// native control.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
        public void OpenUriAction(Uri uri) => Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(uri.OriginalString)));
        public void QuitApplication() => Phone.Quit();
        public void StartTimer(TimeSpan interval, Func<bool> callback) => Phone.StartTimer(interval, callback);
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : global::Android.App.Activity
    {
        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(Application application) => Phone.Load(application);
    }
}
