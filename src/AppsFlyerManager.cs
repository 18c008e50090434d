/*
 * Keeps the install-attribution data that AppsFlyer reports. The constructor rebuilds it from the
 * JSON string saved in PlayerPrefs, so the category, channel, campaign and media-source properties
 * have values before any SDK callback arrives. StartAppsFlyer initialises the SDK and asks it to
 * load conversion data. onConversionDataReceived then parses the new JSON, logs the category,
 * replaces the cached info and saves the raw string. When the new category differs from the one
 * held before, it invokes CategoryChangedCallBack. Saved and fresh data both go through
 * buildConversionInfo, which falls back to an organic default.
 */
using BaseCore.Singleton;
using GiftCore.Launch;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyerManager : Singleton<AppsFlyerManager> {
    AppsFlyerConversionInfo conversionInfo;
    /// <summary>
    /// Invoked only when a received category differs from the cached one; while it is null,
    /// category changes raise nothing.
    /// </summary>
    public UserChannelDidConfirmed CategoryChangedCallBack;

    public AppsFlyerManager() {
        populateConversionInfo();
    }

    public string UserCategory {
        get {
            return conversionInfo.UserCategory;
        }
    }

    public string AFChannel {
        get {
            return conversionInfo.AFChannel;
        }
    }

    public string CampaignID {
        get {
            return conversionInfo.CampaignID;
        }
    }

    public string MediaSource {
        get {
            return conversionInfo.MediaSource;
        }
    }

    public void StartAppsFlyer() {
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks");
    }

    #region 回调

    public void onConversionDataReceived(string conversionData) {        
        Debug.Log("Did Received Apps Flyer Data: " + conversionData);
        if (conversionData != null) {
            AppsFlyerConversionInfo info = buildConversionInfo(conversionData);
            // Compared before conversionInfo is replaced; e.g. a cached "Organic" and a received
            // "Non-organic" set changed to true.
            bool changed = info.UserCategory != conversionInfo.UserCategory;            
            Gift3LaunchEventHelper.Instance.LogAppsflyerCategory(info.UserCategory);
            conversionInfo = info;
            // The raw JSON is saved rather than the parsed info, so the next launch reparses it
            // with the same defaults.
            saveConversionData(conversionData);
            if (changed && CategoryChangedCallBack != null) {
                Debug.Log("Categort changed");
                CategoryChangedCallBack();
            }
        }
    }
    #endregion

    /// <summary>
    /// populate conversion info from saved data
    /// </summary>
    void populateConversionInfo() {
        string infoString = PlayerPrefs.GetString("apps_flyer_conversion_data");
        Debug.Log("Populate Data: " + infoString);
        this.conversionInfo = buildConversionInfo(infoString);
    }

    /// <summary>
    /// save conversion data
    /// </summary>
    /// <param name="conversionData">Conversion data.</param>
    void saveConversionData(string conversionData) {
        if (conversionData != null) {
            Debug.Log("Did Save Conversion Data: " + conversionData);
            PlayerPrefs.SetString("apps_flyer_conversion_data", conversionData);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Starts from the defaults and overrides only the keys that are present and not null.
    /// {"af_status":"Non-organic"} keeps the channel, media source and campaign empty.
    /// </summary>
    AppsFlyerConversionInfo buildConversionInfo(string conversionData) {
        AppsFlyerConversionInfo info = defaultConversionInfo();
        if (conversionData != null) {
            // JsonData is used through IDictionary, which provides the Contains and indexer
            // lookups below; each found value is turned into text with ToString.
            IDictionary info_map = JsonMapper.ToObject<JsonData>(conversionData);
            if (info_map != null) {                
                if (info_map.Contains("af_status") && info_map["af_status"] != null) {
                    info.UserCategory = info_map["af_status"].ToString();
                }

                if (info_map.Contains("af_channel") && info_map["af_channel"] != null) {
                    info.AFChannel = info_map["af_channel"].ToString();
                }

                if (info_map.Contains("media_source") && info_map["media_source"] != null) {
                    info.MediaSource = info_map["media_source"].ToString();
                }

                if (info_map.Contains("campaign_id") && info_map["campaign_id"] != null) {
                    info.CampaignID = info_map["campaign_id"].ToString();
                }
            }
        }
        return info;
    }

    /// <summary>
    /// The defaults describe an unattributed user: category "Organic" and an empty channel, media
    /// source and campaign.
    /// </summary>
    AppsFlyerConversionInfo defaultConversionInfo() {
        return new AppsFlyerConversionInfo() {
                UserCategory = "Organic",
                AFChannel = string.Empty,
                MediaSource = string.Empty,
                CampaignID = string.Empty
            };
    }
}
