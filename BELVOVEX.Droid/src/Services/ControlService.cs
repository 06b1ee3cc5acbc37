/*
 * Android side of the app's device services: toasts, photo picking, clipboard copy, and
 * notifications shown now or scheduled through the alarm manager. Most calls use the context given
 * to the constructor, but photo picking and scheduled notifications use
 * Xamarin.Forms.Forms.Context instead. GetImageStreamAsync hands back a task that MainActivity
 * must complete once the picker returns.
 */
using Android.Content;
using Android.Widget;
using BELVOVEX.Services;
using System.Threading.Tasks;
using System.IO;
using Android.App;
using System;
using Android.Net;
using System.Net.NetworkInformation;
using BELVOVEX.Droid.Override;
using Android.Media;
using Android.Views;
using Java.Lang.Ref;

namespace BELVOVEX.Droid.Services
{
    public class ControlService: Activity, IControlService
    {
        /// <summary>
        /// Used for toasts, the plain photo chooser, the clipboard and immediate notifications.
        /// </summary>
        Context context;
        public ControlService(Context context)
        {
            this.context = context;
        }

        public void CallToastMessage(string message, string time)
        {
            // The match is case-sensitive, and any other value, such as "Long", shows nothing.
            if(time == "long")
                Toast.MakeText(this.context, message, ToastLength.Long).Show();
            else if(time == "short")
                Toast.MakeText(this.context, message, ToastLength.Short).Show();
        }

        public void SelectPhoto()
        {
            //Launch Image on the phone
            Intent intent = new Intent();
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            // Only opens the chooser; no result comes back to this class.
            context.StartActivity(Intent.CreateChooser(intent, "Select Picture"));

        }

        public Task<Stream> GetImageStreamAsync()
        {
            //Launch Image on the phone and return the image that has been picked
            // Create the Intent for Image Gallery.
            Intent intent = new Intent();
            // Show only images, no videos or anything else
            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            // Always show the chooser (if there are multiple options available)
            var activityContext = Xamarin.Forms.Forms.Context as MainActivity;
            // Forms.Context must be a MainActivity, since the as-cast gives null otherwise.
            activityContext.StartActivityForResult(Intent.CreateChooser(intent, "Select Picture"), MainActivity.PickImageId);
            // The returned task finishes only when a result is set on this source; each call
            // replaces the previous source, so an earlier caller's task can no longer be completed
            // through it.
            activityContext.PickImageTaskCompletionSource = new TaskCompletionSource<Stream>();

            return activityContext.PickImageTaskCompletionSource.Task;
        }

        public void CopyText(string text)
        {
            var clipboard = (ClipboardManager)context.GetSystemService(Context.ClipboardService);
            // Replaces whatever the primary clip held with a plain-text clip labelled "text".
            clipboard.PrimaryClip = ClipData.NewPlainText("text", text);
        }

        public void ShareLink(string url)
        {
            var uri = Android.Net.Uri.Parse(url);
            var intent = new Intent();
        }

        public void CallNotification(string message)
        {
            // Tapping the notification reopens the app's launch activity, and SingleTop reuses it
            // when it is already on top.
            var intent = context.PackageManager.GetLaunchIntentForPackage(context.PackageName);
            intent.AddFlags(ActivityFlags.SingleTop);
            var pendingIntent = PendingIntent.GetActivity(context, 0, intent, PendingIntentFlags.UpdateCurrent);
            
            var notificationBuilder = new Notification.Builder(context)
                .SetContentTitle("ES news")
                .SetContentText(message)
                .SetSmallIcon(Resource.Drawable.ES)
                .SetContentIntent(pendingIntent);

            notificationBuilder.SetDefaults(NotificationDefaults.Sound |
                                NotificationDefaults.Vibrate);

            // Every call uses ID 0, so a new notification replaces the one shown before.
            Android.Support.V4.App.NotificationManagerCompat.From(context).Notify(0, notificationBuilder.Build());
        }
        
        public void CallNotification(DateTime triggerTime, string title, string message, int newsID, string productItemID)
        {
            Intent notificationIntent = new Intent(Xamarin.Forms.Forms.Context, typeof(AlarmReceiver));
            notificationIntent.PutExtra("message", message);
            notificationIntent.PutExtra("title", title);
            notificationIntent.PutExtra("productItemID", productItemID);
            // newsID travels as a string, like the other extras.
            notificationIntent.PutExtra("newsID", newsID.ToString());
            notificationIntent.AddFlags(ActivityFlags.SingleTop | ActivityFlags.ClearTop);

            // Delay from now: a trigger 90 s ahead gives 90000 ms, and a past time gives a
            // negative delay.
            TimeSpan ts = triggerTime - DateTime.Now;
            // The cast drops fractional milliseconds, so 1500.9 ms becomes 1500.
            long miliSec = (long)ts.TotalMilliseconds;

            // newsID is the request code: scheduling twice with the same ID replaces the earlier
            // alarm and its extras, while different IDs coexist.
            PendingIntent contentIntent = PendingIntent.GetBroadcast(Xamarin.Forms.Forms.Context, newsID, notificationIntent, PendingIntentFlags.UpdateCurrent);
            AlarmManager alarmManager = (AlarmManager) Xamarin.Forms.Forms.Context.GetSystemService(Context.AlarmService);

            // The wall-clock delay is added to the boot-time clock, so later clock changes don't
            // move the alarm; a negative delay puts the trigger in the past, and the alarm fires
            // right away.
            alarmManager.Set(AlarmType.ElapsedRealtimeWakeup, Android.OS.SystemClock.ElapsedRealtime() + miliSec, contentIntent);
        }
    }
}
