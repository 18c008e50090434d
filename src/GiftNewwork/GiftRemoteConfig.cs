namespace GiftNewwork
{
    /// <summary>
    /// Remote config of the login answer. GiftAccountBridge.ConfigInfoSentToNative sends its
    /// sections on, and they are read back as Module.User.RemoteConfig, so the names are the same.
    /// </summary>
    public class GiftRemoteConfig
    {
        public string native_ads_config;
        public GiftOwConfig ow_config;
        public GiftSwitcherConfig switchers_config;
        public GiftUIParamsConfig ui_params_config;
        public GiftMiscConfig misc_config;
        public GiftIAPConfig iap_config;
        public GiftAdDisplayConfig ads_display_config;
    }
}
