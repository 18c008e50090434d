/*
 * A single IAP row. Start shows the reward and price from the IapInfo assigned by IapWindow. A
 * click asks IapManager to buy the product, and on an ok result broadcasts IapItemPurchasedSuccess
 * with the IapInfo so the window credits the coins.
 */
using BaseCore.Singleton;
using NorsaRia.Scripts;
using GiftCore.Iap;
using GoPlane.Data;
using Module.User;
using NotificationCenter;
using UnityEngine;
using UnityEngine.UI;

namespace GoPlane.View
{
    public class PurchaseItem : MonoBehaviour
    {
        public Text rewardText;
        public Text priceText;
        
        [HideInInspector]
        public IapInfo IapInfo;

        // Start is called before the first frame update
        void Start()
        {
            rewardText.text = string.Format("{0} coins", IapInfo.reward_count);
            priceText.text = string.Format("${0}", IapInfo.price);
        }

        public void OnItemClick()
        {
            MonoSingleton<IapManager>.Instance.PurchaseItem(IapInfo.product_id, IapInfo.reward_count ,(result, id) =>
            {
                // Any result other than ok is ignored, and no notification is sent.
                if (result == IapManager.PurchaseResult.ok)
                {
                    Singleton<NotificationController>.Instance.SendNotification(GameNotification.IapItemPurchasedSuccess, IapInfo);
                }
                
            });
        }
    }
}
