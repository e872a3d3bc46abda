using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Derives from EventArgs so handlers can use the standard sender-and-args event pattern.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a message describing why the ad failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}
