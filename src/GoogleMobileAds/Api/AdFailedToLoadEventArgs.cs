namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Failed to load event arguments.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the load error message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
