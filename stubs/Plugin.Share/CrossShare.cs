// Stand-in for the Plugin.Share package (not served): the two calls the app makes hand an
// ACTION_VIEW or ACTION_SEND intent to the phone stand-in, as the plug-in does on Android.
using Android.Content;

namespace Plugin.Share.Abstractions
{
    public interface IShare
    {
        void OpenBrowser(string url);
        void ShareLink(string text);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        public static Abstractions.IShare Current { get; } = new ShareImplementation();
    }

    class ShareImplementation : Abstractions.IShare
    {
        public void OpenBrowser(string url)
        {
            Android.App.Application.Context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(url)));
        }

        public void ShareLink(string text)
        {
            var intent = new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraText, text);
            Android.App.Application.Context.StartActivity(Intent.CreateChooser(intent, null));
        }
    }
}
