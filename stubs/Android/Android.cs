// Stand-in for the Android host: the Android and Java API members that BELVOVEX.Droid calls, in
// their own namespaces. Each does its work on the phone stand-in (PhoneStandIn.Phone): what a
// phone would show is printed there, alarms and timers run on its clock.
using System;
using System.Collections.Generic;
using System.IO;
using PhoneStandIn;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { }
    }

    public static class JavaSystem
    {
        public static long CurrentTimeMillis() => DateTimeOffset.Now.ToUnixTimeMilliseconds();
    }
}

namespace Java.Lang.Ref
{
    // The namespace BELVOVEX.Droid's usings name; nothing in it is called.
    public class WeakReference : Java.Lang.Object { }
}

namespace Java.IO
{
    public class File
    {
        public File(string path) { AbsolutePath = Path.GetFullPath(path); }
        public string AbsolutePath { get; }
    }
}

namespace Android.Runtime
{
    // The namespace BELVOVEX.Droid's usings name; nothing in it is called.
    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : Attribute { }
}

namespace Android.Media
{
    // The namespace BELVOVEX.Droid's usings name; nothing in it is called.
    public class RingtoneManager { }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Android.Content.Context context) { }
    }
}

namespace Android.Widget
{
    public enum ToastLength { Short, Long }

    public class Toast
    {
        string text;
        /// <summary>
        /// The duration argument is ignored here, while Android shows a Long toast for longer than
        /// a Short one.
        /// </summary>
        public static Toast MakeText(Android.Content.Context context, string text, ToastLength duration) => new Toast { text = text };
        public void Show() => Phone.Show("toast: " + text);
    }

    public class EditText : Android.Views.View
    {
        public EditText(Android.Content.Context context) : base(context) { }
        public string Text { get; set; }
    }
}

namespace Android.OS
{
    public class Bundle { }

    public static class Process
    {
        public static int MyPid() => System.Diagnostics.Process.GetCurrentProcess().Id;
        /// <summary>
        /// The pid is ignored and the whole phone quits; Android kills only the process with that
        /// id.
        /// </summary>
        public static void KillProcess(int pid) => Phone.Quit();
    }

    public static class SystemClock
    {
        public static long ElapsedRealtime() => Phone.Clock;
    }
}

namespace Android.Net
{
    public class Uri
    {
        readonly System.Uri uri;
        readonly string text;
        /// <summary>
        /// A string that is not an absolute URI leaves uri null here, so Path and EncodedQuery give
        /// null, whereas Android's Uri.parse still splits relative references into path and query.
        /// </summary>
        Uri(string text) { this.text = text; System.Uri.TryCreate(text, UriKind.Absolute, out uri); }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public string EncodedQuery => uri == null || uri.Query == "" ? null : uri.Query.Substring(1);
        public string EncodedPath => uri?.AbsolutePath;
        public string Path => uri == null ? null : System.Uri.UnescapeDataString(uri.AbsolutePath);
        public string GetQueryParameter(string key)
        {
            foreach (var pair in (EncodedQuery ?? "").Split('&'))
            {
                var parts = pair.Split(new[] { '=' }, 2);
                // A '+' is kept as is here, where Android's getQueryParameter decodes it to a
                // space.
                if (parts[0] == key) return parts.Length > 1 ? System.Uri.UnescapeDataString(parts[1]) : "";
            }
            return null;
        }
        public override string ToString() => text;
    }
}

namespace Android.Locations
{
    public class Location
    {
        public Location(string provider) { }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    public interface ILocationListener
    {
        void OnLocationChanged(Location location);
    }

    public class LocationManager
    {
        public const string GpsProvider = "gps";
        /// <summary>
        /// Provider, minTime and minDistance are ignored here; Android delivers fixes only from the
        /// named provider and throttles them by those limits.
        /// </summary>
        public void RequestLocationUpdates(string provider, long minTime, float minDistance, ILocationListener listener)
        {
            if (!Phone.LocationListeners.Contains(listener)) Phone.LocationListeners.Add(listener);
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public class PackageManager
    {
        /// <summary>
        /// packageName is ignored and the phone's launcher activity always comes back; Android
        /// returns null for a package with no launch activity.
        /// </summary>
        public Android.Content.Intent GetLaunchIntentForPackage(string packageName) =>
            new Android.Content.Intent(Android.App.Application.Context, Phone.LauncherActivity);
    }
}

namespace Android.Content
{
    [Flags]
    public enum ActivityFlags { ClearTop = 0x4000000, SingleTop = 0x20000000, NewTask = 0x10000000, ClearTask = 0x8000 }

    public class Context : Java.Lang.Object
    {
        public const string AlarmService = "alarm";
        public const string ClipboardService = "clipboard";
        public const string LocationService = "location";

        public string PackageName => "example.app";
        public PM.PackageManager PackageManager { get; } = new PM.PackageManager();
        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public Java.IO.File FilesDir => new Java.IO.File(Phone.FilesDir);
        public object GetSystemService(string name) => Phone.GetSystemService(name);
        public void StartActivity(Intent intent) => Phone.StartActivity(intent);
    }

    public class ContentResolver
    {
        /// <summary>
        /// Opens the URI's path as a local file, so a content URI is not resolved through its
        /// provider as Android's ContentResolver does.
        /// </summary>
        public Stream OpenInputStream(Android.Net.Uri uri) => File.OpenRead(uri.Path);
    }

    public class ClipData
    {
        public string Text { get; private set; }
        public static ClipData NewPlainText(string label, string text) => new ClipData { Text = text };
    }

    public class ClipboardManager
    {
        public ClipData PrimaryClip { get; set; }
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionGetContent = "android.intent.action.GET_CONTENT";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        readonly Dictionary<string, object> extras = new Dictionary<string, object>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = type; }

        public string Action { get; private set; }
        public Android.Net.Uri Data { get; private set; }
        public Type Component { get; }
        public string MimeType { get; private set; }
        public ActivityFlags Flags { get; private set; }

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.extras[ExtraIntent] = target;
            return chooser;
        }

        public Intent GetIntentExtra(string name) => extras.TryGetValue(name, out var value) ? value as Intent : null;
        public string GetStringExtra(string name) => extras.TryGetValue(name, out var value) ? value as string : null;
        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { MimeType = type; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
    }
}

namespace Android.App
{
    using Android.Content;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
        public string DataHost { get; set; }
        public string DataPathPrefix { get; set; }
    }

    public static class Application
    {
        public static Context Context { get; } = new Context();
    }

    public enum Result { Canceled = 0, Ok = -1 }

    public class Activity : Context
    {
        public Intent Intent { get; set; }

        internal void Create(Intent intent)
        {
            Intent = intent;
            OnCreate(null);
        }

        protected virtual void OnCreate(Android.OS.Bundle savedInstanceState) { }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }

        /// <summary>
        /// requestCode is dropped here, so the started activity's result cannot be routed back to
        /// OnActivityResult with it as on Android.
        /// </summary>
        public void StartActivityForResult(Intent intent, int requestCode) => Phone.StartActivity(intent);
    }

    public class DialogClickEventArgs : EventArgs { }

    public class AlertDialog
    {
        public class Builder
        {
            string title, message;
            Android.Widget.EditText view;
            readonly List<(string Text, EventHandler<DialogClickEventArgs> Handler)> buttons = new List<(string, EventHandler<DialogClickEventArgs>)>();

            public Builder(Context context) { }
            public Builder SetView(Android.Views.View view) { this.view = view as Android.Widget.EditText; return this; }
            public Builder SetTitle(string title) { this.title = title; return this; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Insert(0, (text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((text, handler)); return this; }

            public void Show()
            {
                var shown = new Phone.Dialog { Buttons = buttons.ConvertAll(b => b.Text) };
                shown.Answer = (button, text) =>
                {
                    if (view != null && text != null) view.Text = text;
                    buttons.Find(b => b.Text == button).Handler?.Invoke(this, new DialogClickEventArgs());
                };
                Phone.Open(shown, "dialog: " + title + " | " + message + " " + shown.ButtonList + (view != null ? " (text: " + view.Text + ")" : ""));
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags { UpdateCurrent = 0x8000000, OneShot = 0x40000000 }

    public class PendingIntent
    {
        internal Intent Intent { get; private set; }
        internal int RequestCode { get; private set; }
        bool broadcast;

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Intent = intent, RequestCode = requestCode };

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent { Intent = intent, RequestCode = requestCode, broadcast = true };

        internal void Send()
        {
            if (broadcast)
                ((BroadcastReceiver)Activator.CreateInstance(Intent.Component)).OnReceive(Application.Context, Intent);
            else
                Phone.StartActivity(Intent);
        }
    }

    public enum AlarmType { ElapsedRealtimeWakeup = 2 }

    public class AlarmManager
    {
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) =>
            Phone.SetAlarm(operation.Intent.Component + "#" + operation.RequestCode, triggerAtMillis, operation.Send);
    }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2 }

    public class Notification
    {
        internal string Title, Text;
        internal PendingIntent ContentIntent;

        public class Builder
        {
            readonly Notification notification = new Notification();
            public Builder(Context context) { }
            public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
            /// <summary>
            /// The icon, time, auto-cancel and defaults setters keep nothing in this stub, unlike
            /// Android, which applies them to the posted notification.
            /// </summary>
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetContentTitle(string title) { notification.Title = title; return this; }
            public Builder SetContentText(string text) { notification.Text = text; return this; }
            public Builder SetWhen(long when) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetDefaults(NotificationDefaults defaults) => this;
            public Notification Build() => notification;
        }
    }
}

namespace Android.Support.V4.App
{
    public class NotificationManagerCompat
    {
        public static NotificationManagerCompat From(Android.Content.Context context) => new NotificationManagerCompat();

        /// <summary>
        /// The id is ignored, so notifying twice with one id adds a second entry here, whereas
        /// Android replaces the earlier notification.
        /// </summary>
        public void Notify(int id, Android.App.Notification notification)
        {
            Phone.Notifications.Add(notification.ContentIntent.Send);
            Phone.Show("notification: " + notification.Title + " | " + notification.Text);
        }
    }
}
