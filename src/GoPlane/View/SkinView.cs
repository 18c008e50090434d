/*
 * Skin shop screen. Start creates a PlaneSkinItem for each skin from SkinManager and remembers the
 * one flagged hasChecked as the current selection. While enabled, the view handles three
 * notifications. SkinUnlocked moves the selection to the sent tile and marks it bought.
 * CoinsNotEnoughForPurchaseSkin opens the get-more window. OnGetFreeCoinsClick opens the offer
 * wall named in the remote config.
 */
using System.Collections.Generic;
using BaseCore.Singleton;
using GiftCore.General;
using GiftCore.Offerwall;
using GoPlane.Data;
using NorsaRia.Scripts;
using GiftCore.Iap;
using NotificationCenter;
using UnityEngine;

namespace GoPlane.View 
{
        public class SkinView : MonoBehaviour
    {
        public GameObject PlaneSkinPrefab;
        public GameObject SkinGrid;
        /// <summary>
        /// This is set only in Start. OnSkinUnlocked uses it without a null test, so the skin list
        /// needs an entry with hasChecked set.
        /// </summary>
        private PlaneSkinItem curCheckedSkin;
        public GameObject ShowMoreWindow;

        // Start is called before the first frame update
        void Start()
        {
            List<PlaneSkinInfo> infoList = Singleton<SkinManager>.Instance.PlaneSkins;
            foreach (PlaneSkinInfo info in infoList)
            {
                GameObject planeSkinObject = Instantiate(PlaneSkinPrefab, SkinGrid.transform);
                PlaneSkinItem planeSkinItem = planeSkinObject.GetComponent<PlaneSkinItem>();
                planeSkinItem.PlaneSkinInfo = info;
                // If several entries are flagged, the last one in list order becomes the current
                // selection.
                if (info.hasChecked)
                {
                    curCheckedSkin = planeSkinItem;
                }
            }
        }

        private void OnEnable()
        {
            // The listeners exist only while the view is enabled, so notifications sent while it
            // is hidden change nothing here.
            Singleton<NotificationController>.Instance.AddNotificationListener(GameNotification.SkinUnlocked, OnSkinUnlocked);
            Singleton<NotificationController>.Instance.AddNotificationListener(GameNotification.CoinsNotEnoughForPurchaseSkin, ShowGetMoreWindow);
            Singleton<NotificationController>.Instance.AddNotificationListener(GameNotification.OnGetFreeCoinsClick, OnFreeCoinsButtonClick);
        }

        private void OnDisable()
        {
            Singleton<NotificationController>.Instance.RemoveEventListener(GameNotification.SkinUnlocked, OnSkinUnlocked);
            Singleton<NotificationController>.Instance.RemoveEventListener(GameNotification.CoinsNotEnoughForPurchaseSkin, ShowGetMoreWindow);
            Singleton<NotificationController>.Instance.RemoveEventListener(GameNotification.OnGetFreeCoinsClick, OnFreeCoinsButtonClick);
        }

        void ShowGetMoreWindow(Notification notification)
        {
            ShowMoreWindow.gameObject.SetActive(true);
        }

        void OnSkinUnlocked(Notification notification)
        {
            PlaneSkinItem unlockedPlaneSkin = (PlaneSkinItem)notification.param[0];
            // The previous tile is cleared and redrawn before the new one is flagged, which moves
            // the check mark instead of adding a second one.
            this.curCheckedSkin.PlaneSkinInfo.hasChecked = false;
            this.curCheckedSkin.RefreshUI();

            unlockedPlaneSkin.PlaneSkinInfo.hasChecked = true;
            // hasBought is set here on both paths. On the purchase path, PlaneSkinItem has already
            // deducted the price.
            unlockedPlaneSkin.PlaneSkinInfo.hasBought = true;
            this.curCheckedSkin = unlockedPlaneSkin;
            this.curCheckedSkin.RefreshUI();

            // SkinManager is told only after both tiles' flags have changed.
            Singleton<SkinManager>.Instance.OnSkinStatusChanged();
        }

        public void OnBackButtonClick()
        {
            this.gameObject.SetActive(false);
        }

        public void OnGetCoinsButtonClick()
        {
            // Passing null is allowed because ShowGetMoreWindow ignores its argument.
            ShowGetMoreWindow(null);
        }

        public void OnFreeCoinsButtonClick(Notification notification)
        {
            this.ShowOfferWall();
        }

        public void ShowOfferWall()
        {
            // The offer wall is chosen by the name in misc_config.offerwall_action.
            Singleton<OfferWallManager>.Instance.ShowOfferWallByName(GameManager.getInstance().RemoteConfig.misc_config.offerwall_action);
        }
    }
}
