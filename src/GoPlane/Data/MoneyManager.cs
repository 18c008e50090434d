/*
 * Stores the coin balance in PlayerPrefs under G3LibConstant.KEY_GOOD_USER_COINS, reading 0 when
 * the key is unset. Each assignment writes the value and sends COINS_CHANGED, so `coins += n`
 * notifies once.
 */
using UnityEngine;
using NotificationCenter;
using BaseCore.Singleton;
using LitJson;
using Module.User;
using g3_lib;
using GoPlane.Constant;

namespace GoPlane.Data
{
    public class MoneyManager : Singleton<MoneyManager>
    {
        private int _coins = 0;

        public int coins
        {
            get
            {
                if (PlayerPrefs.HasKey(G3LibConstant.KEY_GOOD_USER_COINS))
                {
                    return PlayerPrefs.GetInt(G3LibConstant.KEY_GOOD_USER_COINS);
                }

                return 0;
            }

            set
            {
                // This does not call PlayerPrefs.Save, so the value reaches disk when Unity next
                // saves prefs.
                PlayerPrefs.SetInt(G3LibConstant.KEY_GOOD_USER_COINS, value);
	            Singleton<NotificationController>.Instance.SendNotification(NotifyID.COINS_CHANGED);
            }
        }
    }
}
