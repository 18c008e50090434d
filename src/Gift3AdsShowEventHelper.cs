/*
 * Builds analytics events for interstitial and rewarded-video ads and forwards them through the
 * EventLogger delegate on the singleton instance, which is assigned from outside. Until it is set,
 * every Log method returns without doing anything. Each event value joins an action, the current
 * game day, the show place and the ad platform with underscores. The event key comes from the
 * current user's ut field.
 */
using BaseCore.Singleton;
using GiftNewwork;
using NorsaRia.Scripts;

public class Gift3AdsShowEventHelper : Singleton<Gift3AdsShowEventHelper> {
    public LogNetworkEvent EventLogger;
    public static void LogShowInterstitialAd(string where, string platform) {
        if (Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger == null) {
            return;
        }

        // A null place or platform becomes an empty segment; e.g. action show, day 3, place
        // "lobby" and platform "x" give "show_3_lobby_x", while a null place gives "show_3__x".
        string smiEvent = string.Format("{0}_{1}_{2}_{3}", "show", gameDay(), where ?? string.Empty, platform ?? string.Empty);
        Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger("interstitial_action", adParameter(), smiEvent);
    }

    public static void LogClickInterstitialAd(string where, string platform) {
        if (Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger == null) {
            return;
        }

        string smiEvent = string.Format("{0}_{1}_{2}_{3}", "click", gameDay(), where ?? string.Empty, platform ?? string.Empty);
        Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger("interstitial_action", adParameter(), smiEvent);
    }

    public static void LogCloseInterstitialAd(string where, string platform) {
        if (Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger == null) {
            return;
        }

        string smiEvent = string.Format("{0}_{1}_{2}_{3}", "close", gameDay(), where ?? string.Empty, platform ?? string.Empty);
        Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger("interstitial_action", adParameter(), smiEvent);
    }

    public static void LogDidWatchViedoAd(string where, string platform) {
        if (Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger == null) {
            return;
        }

        // Unlike the interstitial values, this one has no action prefix, e.g. "3_lobby_x", and is
        // sent under the day_watch_video event id.
        string smiEvent = string.Format("{0}_{1}_{2}", gameDay(), where ?? string.Empty, platform ?? string.Empty);
        Singleton<Gift3AdsShowEventHelper>.Instance.EventLogger("day_watch_video", adParameter(), smiEvent);
    }


    public static string adParameter() {
        string ret = string.Format("{0}_action_info", 
            Singleton<GiftUserInfoCache>.Instance.CurrentUser.ut);
        return ret;
    }

    public static string gameDay() {
        // The day number comes from GameManager's DayInfo and is sent as plain digits.
        int day = GameManager.getInstance().DayInfo.day;
        return day.ToString();
    }
}
