/*
 * Shows the offerwall box only when remote config defines trigger_offerwall_box and the current
 * day is at least its game_day, so game_day 3 hides it on day 2. A click logs an event and opens
 * the configured offerwall.
 */
using BaseCore.Singleton;
using NorsaRia.Scripts;
using Module.User;
using NorsaRia.Scripts.Module.Analysis;
using GiftCore.General;
using GiftCore.Offerwall;
using UnityEngine;


namespace View.Holder
{
    public class OfferwallBoxHolder : MonoBehaviour
    {
        private TriggerOfferwallBox _triggerOfferwallBox;

        private void Start()
        {
            this._triggerOfferwallBox = GameManager.getInstance().RemoteConfig.misc_config.trigger_offerwall_box;
            this.gameObject.SetActive(this._triggerOfferwallBox != null && !(TrackCenter.Instance.CurrentDay < this._triggerOfferwallBox.game_day));
        }

        private void OnEnable()
        {
            // Assigned with =, so re-enabling replaces the handler; the closure reads the field at
            // click time, after Start has set it.
            this.GetComponent<UIEventListener>().onClick = delegate (GameObject go)
            {
                AppUnityBridge.Instance.OnEvent("home_chest_click", "map_fyber_chest", "map_fyber_chest");

                if (this._triggerOfferwallBox != null)
                {
                    OfferWallManager.Instance.ShowOfferWallByName(this._triggerOfferwallBox.offerwall_action);
                }
            };
        }
    }
}
