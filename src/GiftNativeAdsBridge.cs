/*
 * GiftNativeAdsBridge passes native-ad requests from Unity to platform code. Each public method
 * calls _platformHelper.CallNative with a method name and an optional string payload. Start
 * installs ShowNativeAd as the show handler on GiftAdsShowManager. ShowNativeAd turns the display
 * info into JSON before sending it. OnNativeAdFinished calls the manager's NativeAdDidFinished.
 */
using LitJson;

using GiftCore;

using SSVideoAdsManagerForUnityNameSpace;

public class GiftNativeAdsBridge : BaseBridge<GiftNativeAdsBridge>
{

    void Start ()
    {
        GiftAdsShowManager.Instance.onShowNativeAd = ShowNativeAd;
    }


    protected override string getBridgeName()
    {
        return "com.pelderel.bridge.GiftNativeAdsBridge";
    }

    #region 玩家喜欢的广告
    public void _HidePlayerBannerAd()
    {
        _platformHelper.CallNative("hidePlayerBannerAd", null, null);
    }

    public void _ShowPlayerBannerAd(string placementKey)
    {
        _platformHelper.CallNative("showPlayerBannerAd", placementKey);
    }
    #endregion

    public void ShowNativeAd(GiftAdDisplayInfo adDisplay, string from = "", int reward = 0)
    {

        JsonData jsonData = new JsonData();
        jsonData["adStyle"] = adDisplay.adStyle;
        jsonData["showPlace"] = adDisplay.showPlace;
        jsonData["adPlace"] = adDisplay.adPlace;
        // The cast stores reward as a long in the JsonData. A default of 0 is still written.
        jsonData["reward"] = (long)reward;

        // Only a null from omits the key. The default empty string is still written as "from": "".
        if (from != null)
        {
            jsonData["from"] = from;
        }

        string param = JsonMapper.ToJson(jsonData);


        _platformHelper.CallNative("showNativeAd", param);

    }

    public void OnNativeAdFinished(string param)
    {
        GiftAdsShowManager.Instance.NativeAdDidFinished();
    }

    #region NTO-4368
    public void _HideBigWinAd()
    {
        _platformHelper.CallNative("hideBigWinAd", null, null);
    }

    #endregion NTO-4368
}
