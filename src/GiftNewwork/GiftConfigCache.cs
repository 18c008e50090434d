namespace GiftNewwork
{
    /// <summary>
    /// Remote config of the last successful login; null before it.
    /// </summary>
    public class GiftConfigCache
    {
        public GiftRemoteConfig RemoteConfig;
    }
}
