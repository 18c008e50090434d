/*
 * Plain data for the misc_config section of GiftRemoteConfig, with an offerwall_action both at top
 * level and inside the nested box.
 */
namespace GiftNewwork
{
    /// <summary>
    /// Read back as Module.User.MiscConfig.
    /// </summary>
    public class GiftMiscConfig
    {
        public int watch_video_coins;
        public TriggerOfferwallBox trigger_offerwall_box;
        public string offerwall_action;

        public class TriggerOfferwallBox
        {
            public int game_day;
            public string offerwall_action;
        }
    }
}
