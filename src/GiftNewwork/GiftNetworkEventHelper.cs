namespace GiftNewwork
{
    /// <summary>
    /// Network events of GiftClient go through EventLogger; they are dropped while it is unset.
    /// </summary>
    public class GiftNetworkEventHelper
    {
        public LogNetworkEvent EventLogger;

        public void LogNetwork(string eventId, string key, string value)
        {
            if (EventLogger == null)
            {
                return;
            }
            EventLogger(eventId, key, value);
        }
    }
}
