/*
 * Keeps a Text label in step with MoneyManager's coins. It writes the value on enable, then
 * rewrites it on each CoinsChanged notification. The listener is removed on disable, so a hidden
 * label stops updating.
 */
using BaseCore.Singleton;
using GoPlane.Data;
using NotificationCenter;
using UnityEngine;
using UnityEngine.UI;

namespace GoPlane
{
    public class MoneyComponent: MonoBehaviour
    {
        public Text coinsText;

        private void OnEnable()
        {
            // This first write picks up any coin changes made while the label was disabled.
            coinsText.text = Singleton<MoneyManager>.Instance.coins.ToString();
            Singleton<NotificationController>.Instance.AddNotificationListener(GameNotification.CoinsChanged, OnCoinsChanged);
        }

        private void OnDisable()
        {
            Singleton<NotificationController>.Instance.RemoveEventListener(GameNotification.CoinsChanged, OnCoinsChanged);
        }

        void OnCoinsChanged(Notification notification)
        {
            coinsText.text = Singleton<MoneyManager>.Instance.coins.ToString();
        }
    }
}
