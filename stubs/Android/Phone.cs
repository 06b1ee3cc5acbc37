// Stand-in for the phone itself: one main thread with a device clock that only `wait` moves,
// the screen (printed as text after each command), touch (typed commands), dialogs,
// notifications, the GPS and the WebView's loading. See README for the commands.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Locations;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Application = Xamarin.Forms.Application;

namespace PhoneStandIn
{
    public static class Phone
    {
        public class Dialog
        {
            public List<string> Buttons;
            public Action<string, string> Answer;
            public string ButtonList => string.Join(" ", Buttons.Select(b => "[" + b + "]"));
        }

        // A command that names nothing on the screen, or misses its arguments: the app goes on.
        public class TypingError : Exception
        {
            public TypingError(string message) : base(message) { }
        }

        class Timer
        {
            public long Due, Order;
            public string Key;
            public Action Run;
        }

        class MainThread : SynchronizationContext
        {
            public int Running;
            public override void Post(SendOrPostCallback d, object state) => Phone.Post(() => d(state));
            public override void OperationStarted() => Interlocked.Increment(ref Running);
            public override void OperationCompleted() => Interlocked.Decrement(ref Running);
        }

        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static readonly MainThread context = new MainThread();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Dialog> dialogs = new List<Dialog>();
        static readonly Dictionary<WebView, string> webPages = new Dictionary<WebView, string>();
        static readonly Dictionary<string, object> services = new Dictionary<string, object>
        {
            { Context.AlarmService, new AlarmManager() },
            { Context.ClipboardService, new ClipboardManager() },
            { Context.LocationService, new LocationManager() },
        };
        /// <summary>
        /// Redirects are followed by LoadWebViews itself so that each hop raises Navigating and
        /// Navigated, and any request taking over 5 s counts as a failed load.
        /// </summary>
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(5) };
        static readonly Dictionary<string, int> arguments = new Dictionary<string, int>
        {
            { "type", 1 }, { "tap", 1 }, { "pick", 2 }, { "answer", 1 }, { "gps", 2 }, { "wait", 1 },
        };
        static int mainThreadId;
        static long order;
        static bool subscribed;
        static Application app;

        public static System.IO.TextWriter Out { get; set; } = Console.Out;
        public static long Clock { get; private set; }
        public static bool Finished { get; private set; }
        public static Type LauncherActivity { get; private set; }
        public static string FilesDir => System.IO.Directory.CreateDirectory(Environment.GetEnvironmentVariable("ANDROID_FILES") ?? "files").FullName;
        public static List<ILocationListener> LocationListeners { get; } = new List<ILocationListener>();
        public static List<Action> Notifications { get; } = new List<Action>();

        internal static bool IsInvokeRequired => Thread.CurrentThread.ManagedThreadId != mainThreadId;

        public static void Show(string line) => Out.WriteLine(line.Replace("\r", "").Replace("\n", "\\n"));

        public static void Quit() => Finished = true;

        public static object GetSystemService(string name) => services.TryGetValue(name, out var service) ? service : null;

        public static void Post(Action action) => queue.Add(action);

        /// <summary>Starts the activity marked MainLauncher, with the link (if any) as its Intent.Data.</summary>
        public static void Start(Assembly appAssembly, string link)
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(context);
            LauncherActivity = appAssembly.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent(Android.App.Application.Context, LauncherActivity).SetAction(link == null ? "android.intent.action.MAIN" : Intent.ActionView);
            if (link != null) intent.SetData(Android.Net.Uri.Parse(link));
            Run(() => StartActivity(intent));
        }

        internal static void StartActivity(Intent intent)
        {
            if (intent.Component != null && typeof(Activity).IsAssignableFrom(intent.Component))
            {
                ((Activity)Activator.CreateInstance(intent.Component)).Create(intent);
                return;
            }
            var shown = intent.Action == Intent.ActionChooser ? intent.GetIntentExtra(Intent.ExtraIntent) : intent;
            // An intent for anything but an Activity type opens nothing, unlike on a phone; only
            // its action and its data, text or MIME type are printed.
            Show("intent: " + shown.Action + " " + (shown.Data?.ToString() ?? shown.GetStringExtra(Intent.ExtraText) ?? shown.MimeType));
        }

        internal static void Load(Application application)
        {
            app = application;
            if (!subscribed)
            {
                subscribed = true;
                MessagingCenter.Subscribe<Page, AlertArguments>(queue, Page.AlertSignalName, (page, alert) =>
                {
                    var shown = new Dialog { Buttons = new[] { alert.Accept, alert.Cancel }.Where(b => b != null).ToList() };
                    shown.Answer = (button, text) => alert.SetResult(button == alert.Accept);
                    Open(shown, "alert: " + alert.Title + " | " + alert.Message + " " + shown.ButtonList);
                });
            }
            application.DescendantAdded += (sender, e) => EnablePages();
            EnablePages();
            application.SendStart();
        }

        public static void Open(Dialog dialog, string line)
        {
            dialogs.Add(dialog);
            Show(line);
        }

        internal static void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            long every = (long)interval.TotalMilliseconds;
            // Due times count on the device Clock, so a timer fires only during wait, never on
            // real time passing. Each repeat is due one interval after the clock time its callback
            // ran at.
            var timer = new Timer { Due = Clock + every, Order = order++ };
            timer.Run = () =>
            {
                if (callback())
                {
                    timer.Due = Clock + every;
                    timer.Order = order++;
                    timers.Add(timer);
                }
            };
            timers.Add(timer);
        }

        public static void SetAlarm(string key, long due, Action run)
        {
            timers.RemoveAll(t => t.Key == key);
            timers.Add(new Timer { Key = key, Due = due, Order = order++, Run = run });
        }

        /// <summary>Runs one typed command, lets the app settle, then prints the screen.</summary>
        public static void Command(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            if (arguments.TryGetValue(words[0], out var count) && words.Length <= count)
            {
                Show("missing arguments: " + line);
                return;
            }
            Run(() =>
            {
                switch (words[0])
                {
                    case "type": Screen.Type(words[1], rest.Substring(words[1].Length).Trim()); break;
                    case "tap": Screen.Tap(rest); break;
                    case "pick": Screen.Pick(words[1], int.Parse(words[2])); break;
                    case "scroll": Screen.Scroll(); break;
                    case "refresh": Screen.Find<ListView>().BeginRefresh(); break;
                    case "menu":
                        if (!(app.MainPage is MasterDetailPage main)) throw new TypingError("no side menu on this page");
                        main.IsPresented = true;
                        break;
                    case "back":
                        if (!app.MainPage.SendBackButtonPressed())
                        {
                            Show("app closed");
                            Quit();
                        }
                        break;
                    case "answer": Answer(words[1], words.Length > 2 ? rest.Substring(words[1].Length).Trim() : null); break;
                    case "notification":
                        // The newest notification is tapped first, and older ones stay until they
                        // are tapped in turn.
                        var tap = Notifications.LastOrDefault() ?? throw new TypingError("no notification");
                        Notifications.Remove(tap);
                        tap();
                        break;
                    case "gps":
                        var fix = new Location(LocationManager.GpsProvider) { Latitude = double.Parse(words[1]), Longitude = double.Parse(words[2]) };
                        foreach (var listener in LocationListeners.ToList()) listener.OnLocationChanged(fix);
                        break;
                    case "wait": Wait((long)(double.Parse(words[1]) * 1000)); break;
                    case "quit": Quit(); break;
                    default: Show("unknown command: " + words[0]); break;
                }
            });
        }

        static void Answer(string button, string text)
        {
            // Only the newest open dialog can be answered, so a button that only an older dialog
            // has is refused.
            var dialog = dialogs.LastOrDefault();
            if (dialog == null || !dialog.Buttons.Contains(button))
            {
                Show("no dialog with [" + button + "]");
                return;
            }
            dialogs.Remove(dialog);
            dialog.Answer(button, text);
        }

        static void Wait(long ms)
        {
            long end = Clock + ms;
            Timer next;
            while ((next = timers.Where(t => t.Due <= end).OrderBy(t => t.Due).ThenBy(t => t.Order).FirstOrDefault()) != null)
            {
                timers.Remove(next);
                Clock = Math.Max(Clock, next.Due);
                next.Run();
                Settle();
            }
            Clock = end;
        }

        // A crash of the app's code ends the app, as on a phone.
        static void Run(Action action)
        {
            try
            {
                action();
                Settle();
                if (!Finished) Screen.Print(app?.MainPage);
            }
            catch (TypingError e)
            {
                Show(e.Message);
            }
            catch (Exception e)
            {
                var cause = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Show("crash: " + cause.GetType().Name + ": " + cause.Message);
                Out.WriteLine(cause.StackTrace);
                Quit();
            }
        }

        /// <summary>Runs what the app posted to the main thread, loads the WebViews shown and waits
        /// (5 s at most each time) for async work still under way, unless a dialog waits for the user.</summary>
        static void Settle()
        {
            while (true)
            {
                EnablePages();
                while (queue.TryTake(out var action)) action();
                if (app?.MainPage != null && LoadWebViews()) continue;
                // Pending async work is waited for at most 5 s per posted item, and not at all
                // while a dialog is open, unlike a phone, where it simply goes on in the
                // background.
                if (context.Running > 0 && dialogs.Count == 0 && queue.TryTake(out var later, 5000))
                {
                    later();
                    continue;
                }
                return;
            }
        }

        // What a renderer would do for each element: without it DisplayAlert waits forever and
        // nothing is laid out.
        static void EnablePages()
        {
            if (app?.MainPage == null) return;
            app.MainPage.IsPlatformEnabled = true;
            foreach (var visual in app.MainPage.Descendants().OfType<VisualElement>()) visual.IsPlatformEnabled = true;
        }

        internal static string ShownUrl(WebView webView) =>
            webPages.TryGetValue(webView, out var url) ? url : (webView.Source as UrlWebViewSource)?.Url;

        // Fetches each new WebView address with its redirects followed one by one, as a browser would.
        static bool LoadWebViews()
        {
            bool loaded = false;
            foreach (var webView in Screen.Shown(app.MainPage).OfType<WebView>())
            {
                var url = (webView.Source as UrlWebViewSource)?.Url;
                if (url == null || webPages.ContainsKey(webView)) continue;
                webPages[webView] = url;
                loaded = true;
                // At most 10 hops are followed, and further redirects are dropped. Only the
                // addresses are shown, never the page content.
                for (int hop = 0; url != null && hop < 10; hop++)
                {
                    var source = new UrlWebViewSource { Url = url };
                    var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, source, url);
                    ((IWebViewController)webView).SendNavigating(navigating);
                    if (navigating.Cancel) break;
                    Show("web: " + url);
                    webPages[webView] = url;
                    string next = null;
                    var result = WebNavigationResult.Success;
                    try
                    {
                        using (var response = http.GetAsync(url).GetAwaiter().GetResult())
                            if ((int)response.StatusCode / 100 == 3 && response.Headers.Location != null)
                                next = new Uri(new Uri(url), response.Headers.Location).AbsoluteUri;
                    }
                    catch (Exception)
                    {
                        result = WebNavigationResult.Failure;
                    }
                    ((IWebViewController)webView).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, result));
                    url = next;
                }
            }
            return loaded;
        }
    }
}
