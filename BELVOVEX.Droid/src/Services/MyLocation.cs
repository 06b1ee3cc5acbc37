/*
 * Registered as the Xamarin.Forms dependency for IMyLocation. ObtainMyLocation subscribes this
 * object to GPS updates with zero minimum time and distance, so each fix calls OnLocationChanged,
 * which raises locationObtained with its latitude and longitude; with no handler attached the fix
 * is dropped.
 */
using System;
using Android.Content;
using Android.Locations;
using BELVOVEX.Droid.Services;
using BELVOVEX.Services;

[assembly: Xamarin.Forms.Dependency(typeof(MyLocation))]
namespace BELVOVEX.Droid.Services
{
    /// <summary>
    /// Asks the LocationManager for GPS updates and raises locationObtained for each fix.
    /// </summary>
    public class MyLocation : Java.Lang.Object, IMyLocation, ILocationListener
    {
        public event EventHandler<ILocationEventArgs> locationObtained;

        public void ObtainMyLocation()
        {
            var locationManager = (LocationManager)Xamarin.Forms.Forms.Context.GetSystemService(Context.LocationService);
            locationManager.RequestLocationUpdates(LocationManager.GpsProvider, 0, 0, this);
        }

        public void OnLocationChanged(Location location)
        {
            locationObtained?.Invoke(this, new LocationEventArgs { lat = location.Latitude, lng = location.Longitude });
        }
    }
}
