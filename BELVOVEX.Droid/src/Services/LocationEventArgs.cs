/*
 * Event data carrying a latitude and longitude as doubles.
 */
using System;
using BELVOVEX.Services;

namespace BELVOVEX.Droid.Services
{
    public class LocationEventArgs : EventArgs, ILocationEventArgs
    {
        public double lat { get; set; }
        public double lng { get; set; }
    }
}
