/*
 * Ends the app at once by killing its own process.
 */
using Android.Widget;
using BELVOVEX.Services;
using Android.OS;
using Android.Media;

namespace BELVOVEX.Droid.Services
{
    public class Kill : IKillMethod
    {
        public void CloseApp()
        {
            Android.OS.Process.KillProcess(Android.OS.Process.MyPid());
        } 
    }
}
