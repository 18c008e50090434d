namespace GiftNewwork
{
    /// <summary>
    /// Ad rotation of the three places of GiftAdsShowManager.
    /// </summary>
    public class GiftAdDisplayConfig
    {
        public GiftAdDisplayPlaceConfig after_reward;
        public GiftAdDisplayPlaceConfig after_stars;
        public GiftAdDisplayPlaceConfig big_win;
    }
}
