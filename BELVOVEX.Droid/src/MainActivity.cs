/*
 * Launching activity. OnCreate does its setup in this order: it sets the Forms tab and toolbar
 * layouts, puts the platform services into App's static fields, and reads the ads_id query of an
 * opening link into App.FromWebsiteProductID. Only then does it initialize Forms and load App, so
 * all of these are in place before App is constructed. OnActivityResult finishes an image pick: a
 * caller sets PickImageTaskCompletionSource and starts the picker with PickImageId, and the result
 * completes that task with a stream or null.
 */
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using BELVOVEX.Droid.Services;

namespace BELVOVEX.Droid
{
    [Activity(Label = "ES", Icon = "@drawable/ES", Theme = "@style/MainTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    [IntentFilter(new[] { Intent.ActionView }, Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable }, DataScheme = "http", DataHost = "promo.example", DataPathPrefix = "/advertisement/route.aspx")]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        public static readonly int PickImageId = 1000;

        public TaskCompletionSource<Stream> PickImageTaskCompletionSource { set; get; }

        protected override void OnCreate(Bundle bundle)
        {
            // Both layout ids must be assigned before base.OnCreate, which reads them.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            App.webService = new WebService();
            App.userFileService = new FileService("User.txt");
            App.notificationFileService = new FileService("Notification.txt");
            App.controlService = new ControlService(this);

            // A shared promotion link (route.aspx?ads_id=N) opens the app on that product.
            App.FromWebsiteProductID = Intent.Data?.GetQueryParameter("ads_id") ?? "";

            global::Xamarin.Forms.Forms.Init(this, bundle);

            LoadApplication(new App());
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent intent)
        {
            base.OnActivityResult(requestCode, resultCode, intent);

            // Results for other request codes pass through untouched.
            if (requestCode == PickImageId)
            {
                // A cancelled pick completes the task with null.
                Stream stream = resultCode == Result.Ok && intent != null ? ContentResolver.OpenInputStream(intent.Data) : null;
                PickImageTaskCompletionSource.SetResult(stream);
            }
        }
    }
}
