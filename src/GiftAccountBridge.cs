/*
 * Connects Unity with the native side for account data. The getters return the cached user as JSON
 * and a remote-config JSON assembled by ConfigInfoSentToNative, falling back to an empty string.
 * The login methods pass their strings or code to native through the inherited platform helper.
 * The underscore-prefixed methods only post a NotificationController notification whose id matches
 * their name, which GiftAppLaunchControl listens for.
 */
using UnityEngine;
using GiftCore;
using GiftCore.Launch.Notification;
using LitJson;
using GiftNewwork;
using BaseCore.Singleton;

public class GiftAccountBridge : BaseBridge<GiftAccountBridge>
{
    protected override string getBridgeName()
    {
        return "com.pelderel.bridge.GiftAccountBridge";
    }

    public string UserInfo()
    {
        string userJsonString = JsonMapper.ToJson(Singleton<GiftUserInfoCache>.Instance.CurrentUser);
        // The fallback means callers get an empty string, never null.
        return userJsonString != null ? userJsonString : string.Empty;
    }

    public string RemoteConfig()
    {
        string configJsonString = ConfigInfoSentToNative();
        return configJsonString != null ? configJsonString : string.Empty;
    }

    public static string ConfigInfoSentToNative()
    {
        // The config cache must already hold a remote config, because its fields are read right
        // away.
        GiftRemoteConfig remoteConfig = Singleton<GiftConfigCache>.Instance.RemoteConfig;
        JsonData remoteConfigJson = new JsonData();
        remoteConfigJson["native_ads_config"] = remoteConfig.native_ads_config;
        // ow_config is stored as a JSON string, so it appears quoted in the output, unlike the
        // four sections below, which nest as real objects.
        remoteConfigJson["ow_config"] = JsonMapper.ToJson(remoteConfig.ow_config);


        // GiftSwitcherConfig
        GiftSwitcherConfig switchersConfig = remoteConfig.switchers_config;
        string switchersConfigString = JsonMapper.ToJson(switchersConfig);
        // Serializing and then parsing turns the typed section into a JsonData tree, so it nests
        // as an object inside remoteConfigJson.
        remoteConfigJson["switchers_config"] = JsonMapper.ToObject(switchersConfigString);

        // GiftUIParamsConfig
        GiftUIParamsConfig uiparamsConfig = remoteConfig.ui_params_config;
        string uiParamsConfigString = JsonMapper.ToJson(uiparamsConfig);
        remoteConfigJson["ui_params_config"] = JsonMapper.ToObject(uiParamsConfigString);

        // GiftMiscConfig
        GiftMiscConfig miscConfig = remoteConfig.misc_config;
        string miscConfigString = JsonMapper.ToJson(miscConfig);
        remoteConfigJson["misc_config"] = JsonMapper.ToObject(miscConfigString);

        //GiftIAPConfig
        GiftIAPConfig iapConfig = remoteConfig.iap_config;
        string iapConfigString = JsonMapper.ToJson(iapConfig);
        remoteConfigJson["iap_config"] = JsonMapper.ToObject(iapConfigString);


        string remoteConfigString = remoteConfigJson.ToJson();
        return remoteConfigString;
    }

    public void OnGameStart(Callback callback)
    {
        // This goes to the request/callback overload of CallNative, which registers the callback
        // under a fresh unique_id and sends it in a new BaseRequest. PlatformHelper runs the
        // callback once, when a native reply echoes that id.
        _platformHelper.CallNative("OnCreate", null, callback);
    }

    public void LoginSucceed(string user, string config)
    {
        // An object[] can't bind to BaseRequest, so the params overload is used and both strings
        // go to the Java call as separate arguments.
        _platformHelper.CallNative(
            "LoginSucceed",
            new object[] { user, config }
        );
    }

    public void ReloginSucceed(string user, string config)
    {
        _platformHelper.CallNative(
            "ReloginSucceed",
            new object[] { user, config }
        );
    }

    public void LoginFail(int code, string message)
    {

        _platformHelper.CallNative(
            "LoginFail",
            new object[] { code, message }
        );
    }


    public void _OnTryLoginAgain(string param)
    {
        // The NotifyID constants are ints, so they are cast to the uint ids the notification
        // center uses.
        Singleton<NotificationCenter.NotificationController>.Instance.SendNotification((uint)NotifyID.OnTryLoginAgain);
    }

    public void _OnLoadingAdsShowingCompleted()
    {
        Singleton<NotificationCenter.NotificationController>.Instance.SendNotification((uint)NotifyID.OnLoadingAdsShowingCompleted);
    }

    public void _OnFinishStartSpin()
    {
        Singleton<NotificationCenter.NotificationController>.Instance.SendNotification((uint)NotifyID.OnFinishStartSpin);
    }

}
