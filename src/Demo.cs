/*
 * Demo drives a rewarded-video ad manager and an interstitial ad manager from four UI buttons: two
 * load buttons and two play buttons. Each load handler registers app keys with its manager, builds
 * one placement model named "global" from a list of per-network id models, passes it to the
 * manager and starts requesting ads. The video path registers this component as an observer once
 * configuration is done, so the manager can report status through the delegate methods below. The
 * interstitial status handler is attached in Start instead. Both play handlers check readiness
 * first and do nothing when no ad is ready.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using SSVideoAdsManagerForUnityNameSpace;
using SSInterstitialAdsForUnity;

/// <summary>
/// Implementing IZFRewardVideoManagerDelegate lets this instance be passed as the observer in
/// ConfigVideo, so the manager can call videoDidUpdateStatus and the other delegate methods on it.
/// </summary>
public class Demo : MonoBehaviour, IZFRewardVideoManagerDelegate{
    /// <summary>
    /// Start dereferences all four Button fields, so each must be assigned on the component, or
    /// Start throws a NullReferenceException.
    /// </summary>
    public Button LoadVideoButton;
    public Button PlayVideoButton;

    public Button LoadInterstitialsButton;
    public Button PlayInterstitialsButton;

    // Use this for initialization
    void Start () {
        LoadVideoButton.onClick.AddListener(ConfigVideo);
        PlayVideoButton.onClick.AddListener(PlayVideo);

        LoadInterstitialsButton.onClick.AddListener(ConfigInterstitials);
        PlayInterstitialsButton.onClick.AddListener(ShowInterstitials);

        // This uses plain assignment rather than +=, so it replaces any handler already set on the
        // shared SSInterstitialAdsManager instance.
        SSInterstitialAdsManager.Instance.InterstitialsDidUpdateStatus = InterstitialManager_DidUpdateStatus;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

#region video below
    /// <summary>
    /// Steps run in order: app keys, placement list, Configure, StartRequest, then observer
    /// registration. Each press of the load button repeats every step.
    /// </summary>
    private void ConfigVideo () {
        //入口： Vungle ----> 必要 
        ZFRewardVideoManager.Instance.ConfigVungle("YOUR_VUNGLE_APP_ID"); 
        //入口： AdMob  ----> 必要 
        ZFRewardVideoManager.Instance.ConfigAdMobAppId("YOUR_ADMOB_APP_ID"); 
        //入口： IronSource  ----> 必要 
        ZFRewardVideoManager.Instance.ConfigIronSource("YOUR_IRONSOURCE_APP_KEY");

        //配置广告位1
        List<SSVideoPlacementModel> videoModelInfoList = new List<SSVideoPlacementModel>(); //广告位模型集合
        // Holds one id model per ad network, all gathered under a single placement. The order they
        // are added in is the order the list is handed to the manager.
        List<SSVideoPlacementIdModel> placementIdModelListForGlobal = new List<SSVideoPlacementIdModel>(); //广告位id_模型集合
        
        SSVideoPlacementIdModel tempIdModelForVungle = new SSVideoPlacementIdModel (ZFRewardVideoType.Vungle, "YOUR_VUNGLE_PLACEMENT_ID", 1, 0); //广告位Vungle_id模型
        placementIdModelListForGlobal.Add(tempIdModelForVungle); //广告位_模型 追加 Vungle_id模型
        
        SSVideoPlacementIdModel tempIdModelForAdMob = new SSVideoPlacementIdModel (ZFRewardVideoType.AdMob, "YOUR_ADMOB_REWARDED_UNIT_ID", 1, 0); //广告位AdMob_id模型
        placementIdModelListForGlobal.Add(tempIdModelForAdMob); //广告位_模型 追加 AdMob_id模型
        
        // IronSource and AppLovin take their ids from the shared constants in
        // ZFRewardVideoParameters, not from a literal string.
        SSVideoPlacementIdModel tempIdModelForIronSource = new SSVideoPlacementIdModel (ZFRewardVideoType.IronSource, ZFRewardVideoParameters.kGlobalPlacementIdForIronSource, 1, 0); //广告位IronSource_id模型, 这里的ID为 ironSource 广告位 id，要与 ironSource 平台设置的一致
        placementIdModelListForGlobal.Add(tempIdModelForIronSource); //广告位_模型 追加 IronSource_id模型
        
        SSVideoPlacementIdModel tempIdModelForFacebook = new SSVideoPlacementIdModel (ZFRewardVideoType.Facebook, "YOUR_FACEBOOK_PLACEMENT_ID", 1, 0); //广告位Facebook_id模型
        placementIdModelListForGlobal.Add(tempIdModelForFacebook); //广告位_模型 追加 Facebook_id模型
        
        SSVideoPlacementIdModel tempIdModelForApplovin = new SSVideoPlacementIdModel (ZFRewardVideoType.Applovin, ZFRewardVideoParameters.kGlobalPlacementIdForAppLovin, 1, 0); //广告位Applovin_id模型
        placementIdModelListForGlobal.Add(tempIdModelForApplovin); //广告位_模型 追加 Applovin_id模型

        // The same string names the placement model and is passed to Configure, so the active key
        // points at the one placement built here.
        string kKeyForPlacement = "global";
        SSVideoPlacementModel tempVideoModelForGlobal = new SSVideoPlacementModel (kKeyForPlacement, placementIdModelListForGlobal); //广告位模型
        videoModelInfoList.Add(tempVideoModelForGlobal); //广告位模型集合 追加 广告位模型

        //广告位配置
        ZFRewardVideoManager.Instance.Configure (videoModelInfoList, kKeyForPlacement);

        //加载视频
        ZFRewardVideoManager.Instance.StartRequest (2);

        //监听视频
        SSRewardVideoEventExtension.SS_RegisterVideoObserver(this);
    }

    /// <summary>
    /// Readiness is read through the extension helper with this instance as the observer. Any
    /// status other than Ready leaves the press with no effect.
    /// </summary>
    private void PlayVideo () {
        //检测是否准备好视频
        ZFRewardVideoStatus videoStatus = SSRewardVideoEventExtension.SS_VideoStatus(this);
        if (videoStatus == ZFRewardVideoStatus.Ready) {
            //播放视频
            SSRewardVideoEventExtension.SS_PlayVideo(this);
        }
    }

    public void videoDidUpdateStatus(ZFRewardVideoStatus status) {
        // Disabling the Button component stops it handling clicks until a later status callback
        // reports Ready again.
        PlayVideoButton.enabled = ZFRewardVideoStatus.Ready == status;
        Debug.Log("【Demo】video status: " + status.ToString());
    }
    public void videoWillStartPlayingWithPlatform(ZFRewardVideoType platform, string error) {
        Debug.Log("【Demo】video start play: " + platform.ToString());
    }
    
    public void videoDidFinishedWithPlatform(ZFRewardVideoType platform) {
        Debug.Log("【Demo】video finished play: " + platform.ToString());
    }
#endregion

#region interstitials below
    /// <summary>
    /// No observer is registered here, because InterstitialManager_DidUpdateStatus was already
    /// attached in Start.
    /// </summary>
    private void ConfigInterstitials () {
        /*
         初始化顺序不限，不限次数
         */ 
        //入口：这边必须设置由平台提供的应用标识。
        SSInterstitialAdsManager.Instance.ConfigIronSource("YOUR_IRONSOURCE_APP_KEY");
        
        // 入口：AdMob 非竞价需在此处输入 appId ----> 必要
        SSInterstitialAdsManager.Instance.ConfigAdMob("YOUR_ADMOB_APP_ID", false);

        List<SSInterstitialPlacementModel> interstitialsModelInfoList = new List<SSInterstitialPlacementModel>(); //广告位模型集合
        List<SSInterstitialPlacementIdModel> interstitialsPlacementIdModelListForGlobal = new List<SSInterstitialPlacementIdModel>(); //广告位id_模型集合
        
        SSInterstitialPlacementIdModel tempInterstitialsIdModelForIronSource = new SSInterstitialPlacementIdModel (SSInterstitialAdPlatform.IronSource, SSInterstitialAdModel.kInterstitialGlobalPlacementIdForIronSource, 2, 0); //插屏广告位IronSource_id模型, 这里的 ID 为 ironSource 广告位 id，要与 ironSource 平台设置的一致
        interstitialsPlacementIdModelListForGlobal.Add(tempInterstitialsIdModelForIronSource); //广告位_模型 追加 IronSource_id模型
        
        SSInterstitialPlacementIdModel tempInterstitialsIdModelForFacebook = new SSInterstitialPlacementIdModel (SSInterstitialAdPlatform.Facebook, "YOUR_PLACEMENT_ID", 2, 0); //插屏广告位Facebook_id模型
        interstitialsPlacementIdModelListForGlobal.Add(tempInterstitialsIdModelForFacebook); //广告位_模型 追加 Facebook_id模型
        
        SSInterstitialPlacementIdModel tempInterstitialsIdModelForAdMob = new SSInterstitialPlacementIdModel (SSInterstitialAdPlatform.AdMob, "YOUR_ADMOB_INTERSTITIAL_UNIT_ID", 3, 0); //插屏广告位AdMob_id模型
        interstitialsPlacementIdModelListForGlobal.Add(tempInterstitialsIdModelForAdMob); //广告位_模型 追加 AdMob_id模型

        // As in ConfigVideo, this key both names the placement and selects it in the Config call
        // below.
        string kKeyForInterstitialsPlacement = "global";
        SSInterstitialPlacementModel tempInterstitialsModelForGlobal = new SSInterstitialPlacementModel (kKeyForInterstitialsPlacement, interstitialsPlacementIdModelListForGlobal); //广告位模型
        interstitialsModelInfoList.Add(tempInterstitialsModelForGlobal); //广告位模型集合 追加 广告位模型

        //广告位配置
        SSInterstitialAdsManager.Instance.Config (interstitialsModelInfoList, kKeyForInterstitialsPlacement);

        //加载插屏广告
        SSInterstitialAdsManager.Instance.StartRequest (2);
    }

    /// <summary>
    /// Show is called only after CanShowInterstitials returns true, so pressing before any ad has
    /// loaded does nothing.
    /// </summary>
    private void ShowInterstitials () {
        if (SSInterstitialAdsManager.Instance.CanShowInterstitials ()) {
            SSInterstitialAdsManager.Instance.Show ();
        }
    }

    /// <summary>
    /// 竞价插屏状态
    /// </summary>
    /// <param name="status"></param>
    public void InterstitialManager_DidUpdateStatus(SSInterstitialAdsForUnity.SSInterstitialAdsStatus status) {
        Debug.Log("【Demo】Interstitial Status: " + status.ToString());
    }
#endregion
}
