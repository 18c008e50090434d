using BaseCore.Singleton;
using UnityEngine;

/// <summary>
/// Receiver of the AppsFlyer callbacks; AppsFlyerManager names this object in loadConversionData.
/// Kept across scene loads, since the conversion data may arrive after the loading scene is gone.
/// </summary>
public class AppsFlyerTrackerCallbacks : MonoBehaviour {

    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public void onConversionDataSuccess(string conversionData) {
        Singleton<AppsFlyerManager>.Instance.onConversionDataReceived(conversionData);
    }
}
