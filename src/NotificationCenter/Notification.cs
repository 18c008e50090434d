namespace NotificationCenter
{
    /// <summary>
    /// What a listener receives: the values the sender passed after the id, in order.
    /// </summary>
    public class Notification
    {
        public object[] param;

        public Notification(object[] param)
        {
            this.param = param;
        }
    }
}
