/*
 * One tile in the skin grid. It shows a skin's price and sprite and sets its price bar and check
 * mark from the shared PlaneSkinInfo flags. A click never changes those flags itself. It either
 * charges coins and sends SkinUnlocked, or sends CoinsNotEnoughForPurchaseSkin, and SkinView
 * updates the flags and refreshes the tiles.
 */
using BaseCore.Singleton;
using GoPlane.Data;
using NotificationCenter;
using UnityEngine;
using UnityEngine.UI;

namespace GoPlane.View
{
    public class PlaneSkinItem : MonoBehaviour
    {
        public GameObject CheckMark;
        public GameObject PriceBar;

        /// <summary>
        /// SkinView sets this right after Instantiate, and Start reads it.
        /// </summary>
        [HideInInspector]
        public PlaneSkinInfo PlaneSkinInfo;
        
        public Text priceLabel;
        public Image PlaneImage;

        // Start is called before the first frame update
        void Start()
        {
            priceLabel.text = this.PlaneSkinInfo.price.ToString();
            this.PlaneImage.sprite = Resources.Load<Sprite>("Sprites/Skin/" + this.PlaneSkinInfo.image_name);
            RefreshUI();
        }

        public void RefreshUI()
        {
            // The price bar stays visible until the skin is bought. The check mark marks the
            // selected skin.
            PriceBar.SetActive(!this.PlaneSkinInfo.hasBought);
            CheckMark.SetActive(this.PlaneSkinInfo.hasChecked);
        }
        

        /// <summary>
        /// The bought and selected flags are read from this tile, but the price charged and the
        /// tile sent come from nowCheckedSkin.
        /// </summary>
        public void OnItemClick(PlaneSkinItem nowCheckedSkin)
        {
            if (this.PlaneSkinInfo.hasBought == true)
            {
                // 已购买
                if (this.PlaneSkinInfo.hasChecked == true)
                {
                    // 之前已选中
                    return;
                }
                else
                {
                    // 之前购买过,转换到已选中状态
                    Singleton<NotificationController>.Instance.SendNotification(GameNotification.SkinUnlocked, nowCheckedSkin);
                }
            }
            else
            {
                // 购买
                if (Singleton<MoneyManager>.Instance.coins >= nowCheckedSkin.PlaneSkinInfo.price)
                {
                    // Example: with 300 coins and a price of 200, 100 coins remain. A price equal
                    // to the balance still passes the >= test.
                    Singleton<MoneyManager>.Instance.coins = Singleton<MoneyManager>.Instance.coins - nowCheckedSkin.PlaneSkinInfo.price;
                    Singleton<NotificationController>.Instance.SendNotification(GameNotification.SkinUnlocked, nowCheckedSkin);
                }
                else
                {
                    // ask to watch video
                    Singleton<NotificationController>.Instance.SendNotification(GameNotification.CoinsNotEnoughForPurchaseSkin);
                }
            }
        }
    }
}
