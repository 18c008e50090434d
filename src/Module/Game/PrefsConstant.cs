/*
 * Holds the preferences key string for the background music switch.
 */
namespace Module.Game
{
    public class PrefsConstant
    {
        /// <summary>
        /// 是否开启背景音乐
        /// </summary>
        public const string PREFS_OPEN_BGM = "open_bgm";
    }
}
