using System.Collections.Generic;
using BaseCore.Singleton;

namespace NotificationCenter
{
    public delegate void OnNotificationDelegate(Notification notification);

    /// <summary>
    /// Id-keyed message hub. Reached both as NotificationController.Instance and as
    /// Singleton&lt;NotificationController&gt;.Instance: one object.
    /// </summary>
    public class NotificationController : Singleton<NotificationController>
    {
        private readonly Dictionary<uint, List<OnNotificationDelegate>> listeners =
            new Dictionary<uint, List<OnNotificationDelegate>>();

        public void AddNotificationListener(uint id, OnNotificationDelegate listener)
        {
            List<OnNotificationDelegate> list;
            if (!listeners.TryGetValue(id, out list))
            {
                list = new List<OnNotificationDelegate>();
                listeners[id] = list;
            }
            list.Add(listener);
        }

        public void RemoveEventListener(uint id, OnNotificationDelegate listener)
        {
            List<OnNotificationDelegate> list;
            if (listeners.TryGetValue(id, out list))
            {
                list.Remove(listener);
            }
        }

        /// <summary>
        /// Listeners are called from a copy of the list, so one that adds or removes listeners while
        /// it runs does not disturb this delivery.
        /// </summary>
        public void SendNotification(uint id, params object[] param)
        {
            List<OnNotificationDelegate> list;
            if (!listeners.TryGetValue(id, out list))
            {
                return;
            }
            Notification notification = new Notification(param);
            foreach (OnNotificationDelegate listener in list.ToArray())
            {
                listener(notification);
            }
        }
    }
}
