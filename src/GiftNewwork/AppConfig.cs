/*
 * Loads the app's settings from a JSON text asset into public string fields, then lets the
 * GIFT_SERVER_URL environment variable replace the server address. InitConfigByAppName has to run
 * before any field is read, since each field stays null until then. Keys missing from the file
 * become empty strings.
 */
using System;
using LitJson;
using UnityEngine;

namespace GiftNewwork
{
    /// <summary>
    /// The app's settings, read from Resources/Config/AppSettings.json. The environment variable
    /// GIFT_SERVER_URL, when set, replaces gift_server_url.
    /// </summary>
    public class AppConfig
    {
        /// <summary>
        /// A Resources path has no file extension, so this names the AppSettings JSON asset under
        /// Resources/Config.
        /// </summary>
        private const string SettingsPath = "Config/AppSettings";

        public string app_name;
        public string good_user_main_scene;
        public string gift_server_url;

        // video ads
        public string vungle_app_id;
        /// <summary>
        /// Placement, unit and app ids for the video ad networks, each copied from the settings key
        /// of the same name.
        /// </summary>
        public string vungle_placement_id;
        public string admob_app_id;
        public string admob_rewarded_unit_id;
        public string ironsource_app_key;
        public string facebook_video_placement_id;

        // interstitial ads
        public string admob_interstitial_unit_id;
        public string facebook_interstitial_placement_id;

        /// <summary>
        /// Stores appName as it is passed in, without reading it from the file, then overwrites
        /// every other field from the asset, so calling it a second time rereads the file.
        /// </summary>
        public void InitConfigByAppName(string appName)
        {
            app_name = appName;
            TextAsset settingsAsset = Resources.Load<TextAsset>(SettingsPath);
            JsonData settings = JsonMapper.ToObject(settingsAsset.text);

            good_user_main_scene = ReadString(settings, "good_user_main_scene");
            gift_server_url = ReadString(settings, "gift_server_url");
            vungle_app_id = ReadString(settings, "vungle_app_id");
            vungle_placement_id = ReadString(settings, "vungle_placement_id");
            admob_app_id = ReadString(settings, "admob_app_id");
            admob_rewarded_unit_id = ReadString(settings, "admob_rewarded_unit_id");
            ironsource_app_key = ReadString(settings, "ironsource_app_key");
            facebook_video_placement_id = ReadString(settings, "facebook_video_placement_id");
            admob_interstitial_unit_id = ReadString(settings, "admob_interstitial_unit_id");
            facebook_interstitial_placement_id = ReadString(settings, "facebook_interstitial_placement_id");

            // The variable is read after the file, so it wins over the file's gift_server_url, and
            // an empty value counts as not set.
            string serverUrl = Environment.GetEnvironmentVariable("GIFT_SERVER_URL");
            if (!string.IsNullOrEmpty(serverUrl))
            {
                gift_server_url = serverUrl;
            }
            Debug.Log("AppConfig " + appName + ": gift server " + gift_server_url + ", good user scene " + good_user_main_scene);
        }

        private static string ReadString(JsonData settings, string key)
        {
            // An absent key gives string.Empty rather than null, so a setting left out of the file
            // reads as empty.
            return settings.ContainsKey(key) ? (string)settings[key] : string.Empty;
        }
    }
}
