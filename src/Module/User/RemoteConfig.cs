namespace Module.User
{
    /// <summary>
    /// Top-level remote config, held by GameManager.RemoteConfig.
    /// </summary>
    [System.Serializable]
    public class RemoteConfig
    {
        /// <summary>
        /// 开关配置
        /// </summary>
        public SwitchConfig switchers_config;
        
        /// <summary>
        /// 远程配置中的 misc信息
        /// </summary>
        public MiscConfig misc_config;

        /// <summary>
        /// 内购相关信息
        /// </summary>
        public IapConfig iap_config;
    }
}
