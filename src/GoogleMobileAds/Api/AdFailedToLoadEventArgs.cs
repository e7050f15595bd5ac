using System;

namespace GoogleMobileAds.Api
{
    // Event arguments passed when an ad failed to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        String message;

        /// <summary>
        /// Stays null until the code raising the event assigns it.
        /// </summary>
        public String Message
        {
            get
            {
                return message;
            }

            set
            {
                message = value;
            }
        }
    }
}
