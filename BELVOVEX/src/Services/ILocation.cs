/*
 * Contract for requesting the device location. ObtainMyLocation returns nothing, and the
 * coordinates arrive as lat and lng through the locationObtained event.
 */
using System;

namespace BELVOVEX.Services
{
    public interface ILocationEventArgs
    {
        double lat { get; set; }
        double lng { get; set; }
    }

    public interface IMyLocation
    {
        void ObtainMyLocation();
        event EventHandler<ILocationEventArgs> locationObtained;
    }
}
