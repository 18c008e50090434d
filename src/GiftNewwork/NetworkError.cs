namespace GiftNewwork
{
    /// <summary>
    /// code is the server's error code, the HTTP status, or -1 when the server could not be reached.
    /// </summary>
    public class NetworkError
    {
        public int code;
        public string message;

        public NetworkError(int code, string message)
        {
            this.code = code;
            this.message = message;
        }

        public override string ToString()
        {
            return code + " " + message;
        }
    }
}
