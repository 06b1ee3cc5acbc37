/*
 * Turns a scheduled broadcast into a system notification and handles the launch that follows a tap
 * on it. AlarmReceiver reads the extras, looks up the product image URL through App.webService,
 * and packs that URL with the news ID into the data URI of an intent for NotificationPushActivity.
 * That activity restarts the Forms app with freshly built App services and unpacks the URI into
 * App state and the notification file. InstallReferrerReceiver stores the install referrer string
 * on App.
 */
using System;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Support.V4.App;
using BELVOVEX.Droid.Services;

namespace BELVOVEX.Droid.Override
{
    [BroadcastReceiver]
    public class AlarmReceiver : BroadcastReceiver
    {
        Context context;

        public override void OnReceive(Context context, Intent intent)
        {
            string message = intent.GetStringExtra("message");
            string title = intent.GetStringExtra("title");
            string productItemID = intent.GetStringExtra("productItemID");
            string newsID = intent.GetStringExtra("newsID");

            // If the lookup fails or finds no row it returns "", and the intent then carries no
            // data.
            string imgURL = App.webService.GetProductDescription("ProductItemID", productItemID);

            var pushIntent = new Intent(context, typeof(NotificationPushActivity));
            if (!string.IsNullOrEmpty(imgURL))
            {
                // For an image URL ending in /images/Products/a.jpg and news ID 7, the data
                // becomes ...a.jpg?7, whose path and query NotificationPushActivity reads back.
                pushIntent.SetData(Android.Net.Uri.Parse(imgURL + "?" + newsID));
            }
            pushIntent.SetFlags(ActivityFlags.NewTask | ActivityFlags.ClearTask);

            var resultIntent = PendingIntent.GetActivity(context, 0, pushIntent, PendingIntentFlags.OneShot);

            var notificationManager = NotificationManagerCompat.From(context);

            var builder = new Notification.Builder(context).SetContentIntent(resultIntent).SetSmallIcon(Resource.Drawable.ES).SetContentTitle(title)
                .SetContentText(message).SetWhen(Java.Lang.JavaSystem.CurrentTimeMillis()).SetAutoCancel(true);

            builder.SetDefaults(NotificationDefaults.Sound | NotificationDefaults.Vibrate);


            var localNotification = builder.Build();
            // The fixed ID 0 means each new notification replaces the one still showing.
            notificationManager.Notify(0, localNotification);
        }
    }

    [Activity(Label = "ES", Icon = "@drawable/ES", Theme = "@style/MainTheme", MainLauncher = false, ConfigurationChanges = global::Android.Content.PM.ConfigChanges.ScreenSize | global::Android.Content.PM.ConfigChanges.Orientation)]
    public class NotificationPushActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static Context context;

        Intent intent;

        protected override void OnCreate(Bundle bundle)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            context = this;

            // Shared App services are assigned before LoadApplication constructs App, because
            // ClearTask starts this activity in a fresh task.
            App.webService = new WebService();
            App.userFileService = new FileService("User.txt");
            App.notificationFileService = new FileService("Notification.txt");
            App.controlService = new ControlService(this);

            string notificationID = Intent.Data?.EncodedQuery;
            string imgID = Intent.Data?.EncodedPath;
            App.FromNotificationProductImage = "";

            if (!string.IsNullOrEmpty(notificationID) && !string.IsNullOrEmpty(imgID))
            {
                App.FromNotificationProductImage = "1*" + "http://shop.example" + imgID;
                App.notificationFileService.WriteTextFile(notificationID);
            }


            Xamarin.Forms.Forms.Init(this, bundle);



            LoadApplication(new App());
        }
    }




    [BroadcastReceiver(Exported = true)]
    [IntentFilter(new[] { "com.android.vending.INSTALL_REFERRER" })]
    public class InstallReferrerReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            App.referrer_link = intent.GetStringExtra("referrer");
        }
    }
}
