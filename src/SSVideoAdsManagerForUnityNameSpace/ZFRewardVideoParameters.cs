/*
 * Holds the default tuning values for the reward video manager: a 30-second retry interval, 3
 * failures and a cap of 5 per placement id. It also holds two id constants that Demo uses for
 * IronSource and AppLovin, and a lookup from platform index to display name.
 */
namespace SSVideoAdsManagerForUnityNameSpace {
    public class ZFRewardVideoParameters {
    	/// <summary>
    	/// These id constants are public static fields that are not readonly, so any code can
    	/// reassign them before they are read into placement models.
    	/// </summary>
    	public static string kGlobalPlacementIdForAppLovin = "kGlobalPlacementIdForAppLovin"; //AppLovin 广告位 id
    	public static string kGlobalPlacementIdForIronSource = "kGlobalPlacementIdForIronSource"; //IronSource 广告位 id

        public ZFRewardVideoParameters () {}
        
        #region 更换 ZFRewardVideoManager + 09-06
        // 设置默认广告位单个广告平台的失败重试间隔时间（秒）【某一广告位（通常有不同平台对应的不同 id），失败一次后，所需要重连的间隔时间】
        // 用途：默认时采用自定义的配置广告位，如果没有自定义，则采用此默认广告位配置； 常规参数
        // 说明：用于现实竞价 ID 失败 or Normal ID 失败，重试间隔时间
        // 备注：可根据自身需要进行修改
        public static float defaultPlacementIdFailureRetryInterval () {
            return 30.0f;
        }
        // 设置默认广告位单个广告平台的最大失败次数【某一广告位（通常有不同平台对应的不同 id），失败次数的上限】
        // 用途：默认时采用自定义的配置广告位，如果没有自定义，则采用此默认广告位配置； 常规参数
        // 说明：用于现实竞价 ID 失败 or Normal ID 失败，失败最大次数
        // 备注：可根据自身需要进行修改
        public static int defaultPlacementIdMaxFailureCount () {
            return 3;
        }
        // 设置默认广告位单个广告平台的加载数量上限【某一广告位（通常有不同平台对应的不同 id），加载次数上限】
        // 用途：默认时采用自定义的配置广告位，如果没有自定义，则采用此默认广告位配置； 常规参数
        // 说明：用于现实竞价 ID 加载最大次数 or Normal ID 加载最大次数
        // 备注：可根据自身需要进行修改
        public static int defaultSingleCap () {
            return 5;
        }
        #endregion

        //方法：返回指定索引广告的广告名称
        public static string platformNameForIndex(int index) {
            // Only indexes 0 through 13 have names. Any other value, including a negative one,
            // returns "Unknown", for example 14 or -1.
            switch (index) {
                case 0:
                    return "Vungle";
                case 1:
                    return "Applovin";
                case 2:
                    return "Adcolony";
                case 3:
                    return "IronSource";
                case 4:
                    return "NativeX";
                case 5:
                    return "Fyber";
                case 6:
                    return "Mobvista";
                case 7:
                    return "Appnext";
                case 8:
                    return "Unity";
                case 9:
                    return "YeahMobi";
                case 10:
                    return "AppOnboard";
                case 11:
                    return "MoPub";
                case 12:
                    return "AdMob";
                case 13:
                    return "Facebook";
                default:
                    return "Unknown";
            }
        }
    }
}
