namespace GiftNewwork
{
    public class GiftAdDisplayPlaceConfig
    {
        public bool enable;
        /// <summary>
        /// comma list, e.g. "video,interstitial,native"
        /// </summary>
        public string display_order;
    }
}
