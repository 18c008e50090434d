namespace NorsaRia.Scripts.Module.Analysis
{
    /// <summary>
    /// Event names passed to AppUnityBridge.OnEvent by TrackCenter. Changing a value changes the
    /// name that gets logged.
    /// </summary>
    public class EventID
    {
        /// <summary>
        /// DayUsers埋点
        /// </summary>
        public const string DAY_USER_PATH = "day_user_path" ;

        /// <summary>
        /// 引导堂
        /// </summary>
        public const string GUIDE_PATH = "guide_path";

        /// <summary>
        /// 主页面宝箱点击
        /// </summary>
        public const string HOME_CHEST_CLICK = "home_chest_click";
    }
}
