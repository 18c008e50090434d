/*
 * Decides which kind of ad, if any, to show at three placements (after_reward, after_stars and
 * big_win). It cycles through a per-placement list of ad styles that comes from remote config and
 * is saved in PlayerPrefs, together with the next index for each placement. Each Show method reads
 * the style at the current index, stores the caller's completion and calls handleAdDisplay. That
 * method advances the index first, then plays a cached reward video, shows an interstitial, or
 * raises onShowNativeAd for any other style. The completion runs through executeAdCompletion when
 * the ad ends or cannot be shown. Only one completion and one display info are held at a time, so
 * a new Show call replaces the previous ones.
 */
using BaseCore.Singleton;
using GiftNewwork;
using LitJson;
using SSInterstitialAdsForUnity;
using SSVideoAdsManagerForUnityNameSpace;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the chosen ad style, the placement it was drawn from, and the caller's show place, which
/// becomes the place field of the analytics events.
/// </summary>
public class GiftAdDisplayInfo {
    public string adStyle;
    public string adPlace;
    public string showPlace;
    public GiftAdDisplayInfo(string adStyle, string adPlace, string showPlace) {
        this.adStyle = adStyle;
        this.adPlace = adPlace;
        this.showPlace = showPlace;
    }
}

public class GiftAdsShowManager : Singleton<GiftAdsShowManager>, IZFRewardVideoManagerDelegate {
    /// <summary>
    /// For each placement, the ordered ad styles split from the remote display_order string; e.g.
    /// "video,interstitial" becomes ["video", "interstitial"].
    /// </summary>
    Dictionary<string, List<string>> adDisplayOrders;
    /// <summary>
    /// For each placement, the index into adDisplayOrders of the style to use next;
    /// DidTryToShowAdAtPlace keeps it within the list length.
    /// </summary>
    Dictionary<string, int> nextAdIndexInfo;

    const string kLocalSavedAdDisplayOrdersKey = "kLocalSavedAdDisplayOrdersKey";
    const string kLocalSavedNextAdIndexInfoKey = "kLocalSavedNextAdIndexInfoKey";

    public ShowNativeAd onShowNativeAd;
    /// <summary>
    /// Completion for the ad in progress; it is cleared after it runs, so each one fires at most
    /// once.
    /// </summary>
    OnAdCompletion currentAdCompletion;
    /// <summary>
    /// Assigned only when a non-empty style is handled; the video and interstitial callbacks read
    /// showPlace from it.
    /// </summary>
    GiftAdDisplayInfo currentDisplayInfo;

    public GiftAdsShowManager() {
        adDisplayOrders = new Dictionary<string, List<string>>();
        nextAdIndexInfo = new Dictionary<string, int>();
        // Loading restores both dictionaries from PlayerPrefs and replaces the empty ones created
        // above.
        LoadDisplayInfo();
        Debug.Log ("GiftAdsShowManager Local Display Info :: adDisplayOrders  " + JsonMapper.ToJson (adDisplayOrders));
        Debug.Log ("GiftAdsShowManager Local Display Info :: nextAdIndexInfo  " + JsonMapper.ToJson (nextAdIndexInfo));
    }

    /// <summary>
    /// 配置广告显示顺序
    /// </summary>
    /// <param name="config">Config.</param>
    public void ConfigAdDisplayOrder(GiftAdDisplayConfig config) {
        // Each placement is reconciled separately (added, replaced with its index reset, or
        // removed) before both dictionaries are saved together.
        ReconfigAdDisplay("after_reward", config.after_reward);
        ReconfigAdDisplay("after_stars", config.after_stars);
        ReconfigAdDisplay("big_win", config.big_win);

        string displayOrders = JsonMapper.ToJson(adDisplayOrders);
        PlayerPrefs.SetString(kLocalSavedAdDisplayOrdersKey, displayOrders);

        string indexInfo = JsonMapper.ToJson(nextAdIndexInfo);
        PlayerPrefs.SetString(kLocalSavedNextAdIndexInfoKey, indexInfo);

        PlayerPrefs.Save();
        Debug.Log ("GiftAdsShowManager Display Info After Config:: adDisplayOrders  " + displayOrders);
        Debug.Log ("GiftAdsShowManager Display Info After Config :: nextAdIndexInfo  " + indexInfo);
    }

    /// <summary>
    /// 显示collect star后的广告
    /// </summary>
    /// <param name="showPlace">广告显示的位置.</param>
    /// <param name="completion">Completion.</param>
    public void ShowAdAfterCollectingStars(string showPlace, OnAdCompletion completion = null) {
        // The style is read before handleAdDisplay advances the index, so this call uses the
        // current entry and the next call gets the one after it.
        string adStyle = NextAdStyleAtPlace("after_stars");
        GiftAdDisplayInfo info = new GiftAdDisplayInfo(adStyle, "after_stars", showPlace);
        currentAdCompletion = completion;
        handleAdDisplay(info);
    }

    /// <summary>
    /// 显示领奖之后的视频
    /// </summary>
    /// <param name="showPlace">Show place.</param>
    public void ShowAdAfterReward(string showPlace, OnAdCompletion completion) {
        string adStyle = NextAdStyleAtPlace("after_reward");
        GiftAdDisplayInfo info = new GiftAdDisplayInfo(adStyle, "after_reward", showPlace);
        currentAdCompletion = completion;
        handleAdDisplay(info);
    }

    /// <summary>
    /// 显示获得大额奖励后的广告
    /// </summary>
    /// <param name="showPlace">Show place.</param>
    public void ShowBigWinAd(string showPlace, OnAdCompletion completion, string from, int reward) {
        string adStyle = NextAdStyleAtPlace("big_win");
        GiftAdDisplayInfo info = new GiftAdDisplayInfo(adStyle, "big_win", showPlace);
        currentAdCompletion = completion;
        // Only big-win ads pass from and reward, and only the native ad handler receives them.
        handleAdDisplay(info, from, reward);
    }

    public void NativeAdDidFinished() {
        // The native ad path ends only when this is called, which runs the pending completion.
        executeAdCompletion();
    }


    #region Handle ad display

    void handleAdDisplay(GiftAdDisplayInfo displayInfo, string from = "", int reward = 0) {
        // The index advances even when nothing ends up shown, so an empty or unavailable slot
        // still uses up its turn in the rotation.
        this.DidTryToShowAdAtPlace(displayInfo.adPlace);
        // An empty style comes from a disabled or unknown placement, an out-of-range index, or an
        // empty entry in the order list; the caller's completion then runs at once.
        if (displayInfo.adStyle == string.Empty) {
            executeAdCompletion();
            return;
        }

        currentDisplayInfo = displayInfo;
        bool isVideo = displayInfo.adStyle == "video";
        if (isVideo) {
            // Registers this manager as the video observer, so the start and finish callbacks
            // below reach it.
            SSRewardVideoEventExtension.SS_RegisterVideoObserver(this);
            // Only a cached video is played; otherwise the completion runs immediately instead of
            // waiting for a load.
            if (SSRewardVideoEventExtension.SS_VideoStatus(this) == ZFRewardVideoStatus.ZFRewardVideo_Cached) {
                SSRewardVideoEventExtension.SS_PlayVideo(this);
            } else {
                executeAdCompletion();
            }
            return;
        }

        bool isInterstitial = displayInfo.adStyle == "interstitial";
        if (isInterstitial) {
            // When no interstitial can be shown, the completion runs at once. Otherwise the
            // delegates are reassigned before Show, so the dismiss callback can run it.
            if (SSInterstitialAdsManager.Instance.CanShowInterstitials()) {
                // 注册插屏广告事件回调
                SSInterstitialAdsManager.Instance.InterstitialsDidDismiss = new InterstitialManager_DidDismiss(interstitialAdDidDismiss);
                SSInterstitialAdsManager.Instance.InterstitialsDidImpression = new InterstitialManager_DidImpression(interstitialAdDidImpression);
                SSInterstitialAdsManager.Instance.InterstitialsDidClick = new InterstitialManager_DidClick(interstitialAdDidClick);

                // 显示插屏广告
                SSInterstitialAdsManager.Instance.Show();
            } else {
                executeAdCompletion();
            }
            return;
        }

        // native ad
        if (onShowNativeAd != null) {
            // No completion runs here; it waits for NativeAdDidFinished. If no handler is set, the
            // completion stays pending until a later Show call replaces it.
            onShowNativeAd(displayInfo, from, reward);
        }
    }

    void executeAdCompletion() {
        if (currentAdCompletion != null) {
            // Cleared after invoking, so repeated end signals do not run it again.
            currentAdCompletion();
            currentAdCompletion = null;
        }
    }

    void LoadDisplayInfo() {
        string orders = PlayerPrefs.GetString(kLocalSavedAdDisplayOrdersKey);
        // A missing key yields an empty string; if deserialising yields null, an empty dictionary
        // is used instead.
        adDisplayOrders = JsonMapper.ToObject<Dictionary<string, List<string>>>(orders);
        if (adDisplayOrders == null) {
            adDisplayOrders = new Dictionary<string, List<string>>();
        }

        string indexInfo = PlayerPrefs.GetString(kLocalSavedNextAdIndexInfoKey);
        nextAdIndexInfo = JsonMapper.ToObject<Dictionary<string, int>>(indexInfo);
        if (nextAdIndexInfo == null) {
            nextAdIndexInfo = new Dictionary<string, int>();
        }
    }

    void ReconfigAdDisplay(string place, GiftAdDisplayPlaceConfig remoteConfig) {
        if (place == null) {
            return;
        }

        // Order changes are made on a copy that is swapped in at the end, while nextAdIndexInfo is
        // updated in place.
        Dictionary<string, List<string>> tmpAdDisplayOrders = new Dictionary<string, List<string>>(adDisplayOrders);

        // A disabled placement is removed from both dictionaries, so NextAdStyleAtPlace returns an
        // empty style for it.
        if (remoteConfig.enable) {
            if (adDisplayOrders.ContainsKey(place)) {
                // if the display order has been changed, reset the index to 0
                string originalOrder = string.Join(",", adDisplayOrders[place].ToArray());
                // The stored list is joined with commas and compared with the raw config string.
                // E.g. a stored [video, interstitial] matches "video,interstitial" and keeps its
                // index, while "interstitial,video" replaces the list and resets the index to 0.
                if (!originalOrder.Equals(remoteConfig.display_order)) {
                    List<string> orders = new List<string>(remoteConfig.display_order.Split(','));
                    tmpAdDisplayOrders[place] = orders;
                    nextAdIndexInfo[place] = 0;
                }
            } else {
                List<string> orders = new List<string>(remoteConfig.display_order.Split(','));
                tmpAdDisplayOrders.Add(place, orders);
                // A newly enabled placement starts at its first style.
                nextAdIndexInfo.Add(place, 0);
            }            
        } else {
            tmpAdDisplayOrders.Remove(place);
            nextAdIndexInfo.Remove(place);
        }

        adDisplayOrders = new Dictionary<string, List<string>>(tmpAdDisplayOrders);
    }

    string NextAdStyleAtPlace(string place) {
        // Both an order list and an index must exist; otherwise, or when the saved index is out of
        // range, no ad style is returned.
        if (!adDisplayOrders.ContainsKey(place) || !nextAdIndexInfo.ContainsKey(place)) {
            return string.Empty;
        }
        List<string> orders = adDisplayOrders[place];
        int index = nextAdIndexInfo[place];
        if (index < orders.Count && index >= 0) {
            return orders[index];
        }
        return string.Empty;
    }

    public void DidTryToShowAdAtPlace (string place) {
        if (!adDisplayOrders.ContainsKey(place) || !nextAdIndexInfo.ContainsKey(place)) {
            return;
        }
        List<string> orders = adDisplayOrders[place];
        int index = nextAdIndexInfo[place];
        // Wraps to 0 after the last style, e.g. with three styles the index goes 0, 1, 2, 0. It is
        // saved at once so the rotation survives restarts.
        index++;
        if (index >= orders.Count) {
            index = 0;
        }

        nextAdIndexInfo[place] = index;
        string indexInfo = JsonMapper.ToJson(nextAdIndexInfo);
        PlayerPrefs.SetString(kLocalSavedNextAdIndexInfoKey, indexInfo);
        PlayerPrefs.Save();
    }

    #endregion

    #region IZFVideoAdsManagerDelegate


    #region 视频广告代理回调方法

    /// <param name="status">Status.</param>
    public void videoDidUpdateStatus(ZFRewardVideoStatus status) {
        Debug.Log("【videoDidUpdateStatus】video status: " + status);
    }

    /// <summary>
    /// 视频广告开始播放的代理方法
    /// </summary>
    /// <param name="platform">Platform.</param>
    public void videoWillStartPlayingWithPlatform(ZFRewardVideoType platform, string error) {
        Debug.Log("【videoWillStartPlayingWithPlatform】video start play: " + platform);
        // Logs the day_watch_video event when playback starts, using the show place stored by
        // handleAdDisplay.
        Gift3AdsShowEventHelper.LogDidWatchViedoAd(currentDisplayInfo.showPlace, platform.ToString());
    }

    /// <summary>
    /// 视频播放完成的代理方法
    /// </summary>
    /// <param name="platform">Platform.</param>
    public void videoDidFinishedWithPlatform(ZFRewardVideoType platform) {
        // The end of playback is the end signal for a video ad and runs the caller's completion.
        executeAdCompletion();
        Debug.Log("【videoDidFinishedWithPlatform】video finished play: " + platform);
    }

    #endregion

    #endregion

    #region Interstitial delegate

    /// <summary>
    /// 插屏广告关闭后的回调
    /// </summary>
    public void interstitialAdDidDismiss(string platform, string placementId) {
        // The completion runs before the close event is logged, so it executes even when the
        // logger is unset and logging returns early.
        executeAdCompletion();
        Gift3AdsShowEventHelper.LogCloseInterstitialAd(currentDisplayInfo.showPlace, platform);
        Debug.Log("Interstitial Ad Did Dismiss: " + platform);
    }


    /// <summary>
    /// 插屏完全显示后的回调，回调参数是当前显示成功的第三方广告SDK key
    /// </summary>
    public void interstitialAdDidImpression(string platform, string placementId) {
        // Impressions only log; the ad's completion waits for the dismiss callback.
        Gift3AdsShowEventHelper.LogShowInterstitialAd(currentDisplayInfo.showPlace, platform);
        Debug.Log("Interstitial Ad Did Impression: " + platform);
    }

    /// <summary>
    /// 插屏被点击后的回调，回调参数是当前显示成功的第三方广告SDK key
    /// </summary>
    public void interstitialAdDidClick(string platform, string placementId) {
        // Clicks only log and do not end the ad.
        Gift3AdsShowEventHelper.LogClickInterstitialAd(currentDisplayInfo.showPlace, platform);
        Debug.Log("Interstitial Ad Did Click: " + platform);
    }

    #endregion
}
