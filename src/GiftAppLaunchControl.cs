/*
 * Drives app startup. Start keeps this object across scene loads, configures the app by product
 * name and asks the native bridge to start. The native reply brings device info, after which
 * AppsFlyer starts, a GiftScenesTransition is attached and login begins. A successful login starts
 * ads, IAP and the offerwall, then sends the user and config JSON to native; a failure sends its
 * code and message. An AppsFlyer category change triggers relogin, and notifications forward to
 * scenesTransition or retry login.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using GiftNewwork;
using BaseCore.Singleton;
using GiftCore;
using GiftCore.Launch.Notification;
using NotificationCenter;
using GiftCore.Launch;
using LitJson;
using UnityEngine.Purchasing;
using GiftCore.Iap;
using GiftCore.Offerwall;

public class GiftAppLaunchControl : MonoBehaviour
{

    /// <summary>
    /// This is set only inside the OnGameStart callback, so the scene handlers and relogin need the
    /// native reply to have arrived first.
    /// </summary>
    private GiftScenesTransition scenesTransition;

    private void Start()
    {
        // This also keeps the GiftScenesTransition added below alive through the scene loads it
        // starts.
        DontDestroyOnLoad(gameObject);
        // app config
        Singleton<AppConfig>.Instance.InitConfigByAppName(Application.productName);

        BaseCore.Singleton.MonoSingleton<GiftAccountBridge>.Instance.OnGameStart((callback) =>
        {
            //处理device_id与advertise_id的获取和赋值
            DeviceCommonInfoAndroid rsp =
                LitJson.JsonMapper.ToObject<DeviceCommonInfoAndroid>(callback.data);
            // callback.data is the data string of the native PlatformResponse, read here as the
            // device and advertising ids.
            DeviceCommonInfoFetcher.setDeviceCommonInfo(rsp);

            //监听appsflyer获取到数据的回调
            registerAppsFlyerCallback();

            // The category-change handler is set just before this, so it is in place once
            // AppsFlyer is running.
            Singleton<AppsFlyerManager>.Instance.StartAppsFlyer();

            // The component is added before login starts, so the later notification and relogin
            // handlers find it set.
            scenesTransition = this.gameObject.AddComponent<GiftScenesTransition>();

            //开始登陆
            login();

        });

    }

    private void simulateAppsflyerDataReceived()
    {

        JsonData al = new JsonData();
        al["af_status"] = "Non-organic";
        Singleton<AppsFlyerManager>.Instance.onConversionDataReceived(al.ToJson());
    }

    private void registerAppsFlyerCallback()
    {
        Singleton<AppsFlyerManager>.Instance.CategoryChangedCallBack = () =>
        {
            relogin();
        };
    }

    private void login()
    {
        // Login runs at startup and again on every OnTryLoginAgain notification. Each success
        // re-runs ad setup and IAP init and builds a new Fyber offerwall.
        RequestSuccess<LoginAPOutput> loginSucessCallback = (output) =>
        {
            startAds();

            // 开始请求商品信息
            BaseCore.Singleton.MonoSingleton<IapManager>.Instance.InitIap(output.remote_config.iap_config);

            //offer wall
            Singleton<OfferWallManager>.Instance.Init(output.user.user_id, output.remote_config.ow_config);

            // Native is told last, after ads, IAP and the offerwall have been set up.
            tellNativeLoginSuccess();
        };

        RequestFail failCallback = (error) =>
        {
            tellNativeLoginFail(error);
        };

        GiftClient.Login(loginSucessCallback, failCallback);
    }

    /*
      *  unity开始启动ads
      */
    private void startAds()
    {
        // The ad display order comes from the cached remote config, so a config must already be
        // cached.
        Singleton<GiftAdsShowManager>.Instance.ConfigAdDisplayOrder(Singleton<GiftConfigCache>.Instance.RemoteConfig.ads_display_config);
        VideoAdInitializer.startVideoAds();
        InterstitialAdInitializer.startInterstitialAds();
    }
    private void tellNativeLoginSuccess()
    {
        this.LoginSucceed();
    }

    private void tellNativeLoginFail(NetworkError error)
    {
        Debug.Log("login fail: " + error.ToString());
        // The failure code and message go to native unchanged.
        this.LoginFail(error.code, error.message);
    }


    //为了给原生
    private void relogin()
    {
        // These four values capture the state before the new login replaces the caches. With no
        // cached config, the defaults are special_home true, ut "g" and first-signup false.
        bool hasBeforeUserInfo = Singleton<GiftConfigCache>.Instance.RemoteConfig != null;
        bool isSpecialHomeBeforeRelogin = hasBeforeUserInfo ? Singleton<GiftConfigCache>.Instance.RemoteConfig.switchers_config.special_home : true;
        string utBeforeLogin = hasBeforeUserInfo ? Singleton<GiftUserInfoCache>.Instance.CurrentUser.ut : "g";
        bool isFirstRegisterUser = hasBeforeUserInfo ? Singleton<GiftUserInfoCache>.Instance.CurrentUser.first_signup_user == 1 : false;

        RequestSuccess<LoginAPOutput> loginSucessCallback = (output) =>
        {
            Debug.Log("Relogin Success");
            // This keeps the first-signup flag across relogin: a user who was 1 before stays 1
            // even if the new data says 0.
            if (isFirstRegisterUser)
            {
                Singleton<GiftUserInfoCache>.Instance.CurrentUser.first_signup_user = 1;
            }
            // Ads restart only when ut differs, for example "g" before and another value after.
            if (utBeforeLogin != Singleton<GiftUserInfoCache>.Instance.CurrentUser.ut)
            {
                startAds();
            }

            // With no earlier config the baseline is true, so a new config with special_home false
            // still asks scenesTransition to reconsider the home scene.
            if (Singleton<GiftConfigCache>.Instance.RemoteConfig.switchers_config.special_home != isSpecialHomeBeforeRelogin)
            {
                scenesTransition.onHomeConfigChangedAfterRelogin();
            }
            ReloginSucceed();
        };

        RequestFail failCallback = (error) =>
        {
            // Relogin failure is only logged; native is not told, unlike a first-login failure.
            Debug.Log("Relogin Fail: " + error.ToString());
        };

        GiftClient.Login(loginSucessCallback, failCallback);
    }

    void OnEnable()
    {
        // These three listeners are added on enable and removed in OnDisable, so a disabled object
        // gets no notifications.
        Singleton<NotificationController>.Instance.AddNotificationListener((uint)NotifyID.OnLoadingAdsShowingCompleted, OnLoadingAdsShowingCompleted);
        Singleton<NotificationController>.Instance.AddNotificationListener((uint)NotifyID.OnFinishStartSpin, OnFinishStartSpin);
        Singleton<NotificationController>.Instance.AddNotificationListener((uint)NotifyID.OnTryLoginAgain, OnTryLoginAgain);
    }

    void OnDisable()
    {
        Singleton<NotificationController>.Instance.RemoveEventListener((uint)NotifyID.OnLoadingAdsShowingCompleted, OnLoadingAdsShowingCompleted);
        Singleton<NotificationController>.Instance.RemoveEventListener((uint)NotifyID.OnFinishStartSpin, OnFinishStartSpin);
        Singleton<NotificationController>.Instance.RemoveEventListener((uint)NotifyID.OnTryLoginAgain, OnTryLoginAgain);

    }

    public void OnLoadingAdsShowingCompleted(Notification notification = null)
    {
        this.scenesTransition.onLoadingAdsShowingCompleted();
    }

    public void OnFinishStartSpin(Notification notification = null)
    {
        this.scenesTransition.onCompletedStartSpin();
    }

    public void OnTryLoginAgain(Notification notification = null)
    {
        // A retry repeats the full login, including its success path.
        login();

    }

    public void LoginSucceed()
    {
        string userJsonString = JsonMapper.ToJson(Singleton<GiftUserInfoCache>.Instance.CurrentUser);
        // This sends the same JSON the bridge's RemoteConfig getter returns, but without the
        // empty-string fallback.
        string configJsonString = GiftAccountBridge.ConfigInfoSentToNative();
        Debug.Log("sent to native user info: " + userJsonString);
        BaseCore.Singleton.MonoSingleton<GiftAccountBridge>.Instance.LoginSucceed(userJsonString, configJsonString);
    }

    public void ReloginSucceed()
    {
        string userJsonString = JsonMapper.ToJson(Singleton<GiftUserInfoCache>.Instance.CurrentUser);
        string configJsonString = GiftAccountBridge.ConfigInfoSentToNative();
        BaseCore.Singleton.MonoSingleton<GiftAccountBridge>.Instance.ReloginSucceed(userJsonString, configJsonString);
    }

    public void LoginFail(int code, string message)
    {

        BaseCore.Singleton.MonoSingleton<GiftAccountBridge>.Instance.LoginFail(code, message);
    }
}
