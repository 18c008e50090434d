namespace GiftNewwork
{
    /// <summary>
    /// data of the login answer.
    /// </summary>
    public class LoginAPOutput
    {
        public GiftRemoteConfig remote_config;
        public GiftUser user;
    }
}
