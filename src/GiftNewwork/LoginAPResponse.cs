namespace GiftNewwork
{
    /// <summary>
    /// The whole login answer; code 0 means data holds the user and the remote config.
    /// </summary>
    public class LoginAPResponse
    {
        public int code;
        public string message;
        public LoginAPOutput data;
    }
}
