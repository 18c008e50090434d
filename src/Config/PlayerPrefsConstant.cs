using System.Security.Policy;

namespace Config
{
    /// <summary>
    /// PlayerPrefs keys saved on the device. Changing a value leaves data already saved under the
    /// old key unread, misspelt keys included. KEY_G3_START_DAY is read by
    /// TrackCenter.OnG3GameStart.
    /// </summary>
    public class PlayerPrefsConstant
    {
        /// <summary>
        /// key for has claim -- play claim anim
        /// </summary>
        public static string HAS_CLAIM = "has_claim";

        /// <summary>
        /// key for has claim -- plan play rate us anim
        /// </summary>
        public static string HAS_RATE_US = "has_rate_us";

        /// <summary>
        /// start game count
        /// </summary>
        public static string START_COUNT = "start_count";

        /// <summary>
        /// has claim second card
        /// </summary>
        public static string HAS_CLAIM_SECOND_CARD = "has_claim_second_card";

        /// <summary>
        /// has show offerwall -- first
        /// </summary>
        public static string HAS_SHOW_OFERRWALL = "has_show_oferrwall";

        /// <summary>
        /// 当前用户打开游戏中心第一天 为了给出国外通用 ，需要存储
        /// </summary>
        public static string KEY_G3_START_DAY = "g3_start_day";
    }
}
