/*
 * Coin store window. Start builds one PurchaseItem under ProductGrid for each IapInfo in the
 * remote config's IAP list. While enabled, the window shows a "skin" banner and listens for
 * IapItemPurchasedSuccess, crediting the reward to MoneyManager. The free-coins button only
 * broadcasts OnGetFreeCoinsClick, which SkinView answers by opening the offer wall.
 */
using System.Collections.Generic;
using BaseCore.Singleton;
using NorsaRia.Scripts;
using GiftCore.Iap;
using GoPlane.Data;
using Module.User;
using NotificationCenter;
using UnityEngine;

namespace GoPlane.View
{
    public class IapWindow : MonoBehaviour
    {
        public GameObject ProductGrid;
        public GameObject PurchaseItemPrefab;
        public void OnCloseClick()
        {
            gameObject.SetActive(false);
        }

        // Start is called before the first frame update
        void Start()
        {
            // Start runs once, so the grid reflects the IAP list as it stood the first time the
            // window was enabled.
            List<IapInfo> infoList = GameManager.getInstance().RemoteConfig.iap_config.iap_list;
            foreach (IapInfo iapInfo in infoList)
            {
                GameObject purchaseItemObj = Instantiate(PurchaseItemPrefab, ProductGrid.transform);
                PurchaseItem purchaseItem = purchaseItemObj.GetComponent<PurchaseItem>();
                // IapInfo is assigned right after Instantiate, before the new item's Start reads
                // it.
                purchaseItem.IapInfo = iapInfo;
            }
        }

        private void OnEnable()
        {
            MonoSingleton<GiftNativeAdsBridge>.Instance._ShowPlayerBannerAd("skin");
            Singleton<NotificationController>.Instance.AddNotificationListener(GameNotification.IapItemPurchasedSuccess, OnPurchaseSuccess);
        }

        private void OnPurchaseSuccess(Notification notification)
        {
            // param[0] must be the IapInfo that PurchaseItem sends. Any other type throws
            // InvalidCastException here.
            IapInfo info = (IapInfo)notification.param[0];
            // Example: 100 coins plus a reward_count of 500 gives 600. The credit happens only if
            // this window is enabled when the notification arrives.
            Singleton<MoneyManager>.Instance.coins = Singleton<MoneyManager>.Instance.coins + info.reward_count;
        }


        private void OnDisable()
        {
            MonoSingleton<GiftNativeAdsBridge>.Instance._HidePlayerBannerAd();
            Singleton<NotificationController>.Instance.RemoveEventListener(GameNotification.IapItemPurchasedSuccess, OnPurchaseSuccess);
        }
        public void OnGetFreeCoinsClick()
        {
            Singleton<NotificationController>.Instance.SendNotification(GameNotification.OnGetFreeCoinsClick);
        }
        
    }
}
