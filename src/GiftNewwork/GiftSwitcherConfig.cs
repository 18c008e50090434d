namespace GiftNewwork
{
    public class GiftSwitcherConfig
    {
        /// <summary>
        /// true: good-user scene, false: MainScene
        /// </summary>
        public bool special_home;
        /// <summary>
        /// a first-signup user starts with the starter spin
        /// </summary>
        public bool start_spin;
        public bool need_show_rate_us;
    }
}
