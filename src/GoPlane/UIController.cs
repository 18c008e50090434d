/*
 * Switches between the home and in-game views on the game start and recreate notifications. On
 * game stop, it shows the score window and sets the window's close callback to reset the plane and
 * broadcast GAME_RECREATE. It also replaces the plane's child skin model when a skin is checked.
 * At Start, it caches remote config, credits coins gained in GameManager to the local balance, and
 * creates the selected skin.
 */
using UnityEngine;
using GoPlane.View;
using NotificationCenter;
using BaseCore.Singleton;
using Module.User;
using LitJson;
using NorsaRia.Scripts;
using GoPlane.Constant;
using GoPlane.Data;

namespace GoPlane { 
    public class UIController : MonoBehaviour
    {

        public GameObject HomeView;
        public GameObject FeverView;
        public GameObject ScoreView;
        public GameObject Plane;
        private GameObject _curPlaneSkin;

        void OnEnable()
        {
            Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_START, OnGameStart);
            Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_STOP, OnGameStop);
            Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_RECREATE, OnGameRecreate);
            Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.NEW_SKIN_CHECKED, OnNewSkinChecked);
        }

        void OnDisable()
        {
            Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_START, OnGameStart);
            Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_STOP, OnGameStop);
            Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_RECREATE, OnGameRecreate);
            Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.NEW_SKIN_CHECKED, OnNewSkinChecked);
        }

        private void OnNewSkinChecked(Notification notification)
        {
            // Only one skin child is tracked, so the old one is removed before the new one is
            // added.
            if(null != _curPlaneSkin) Destroy(_curPlaneSkin);

            // The sender must pass a PlaneSkinItem as the first parameter, or this cast throws.
            PlaneSkinItem skinItem = (PlaneSkinItem)notification.param[0];
            // Resources.Load returns null when no prefab has this name, and Instantiate then
            // fails.
            var prefab = Resources.Load<GameObject>("Prefabs/Planes/" + skinItem.PlaneSkinInfo.image_name);
            _curPlaneSkin = Instantiate(prefab, Plane.transform);
        }

        private void RecreateGame()
        {
            Plane.SetActive(true);
            Plane.transform.position = new Vector3(0, 0, 0);
            // Listeners on GAME_RECREATE bank the score as coins, clear spawned entities and
            // clouds, reset the heading and restore the home view.
            Singleton<NotificationController>.Instance.SendNotification(NotifyID.GAME_RECREATE);
        }

        private void OnGameStop(Notification notification)
        {
            ScoreView.SetActive(true);
            ScoreView.GetComponent<ScoreWindow>().doWhenClosed = RecreateGame;
        }

        private void Start()
        {
            // CacheRemoteConfig
            GameManager.getInstance().RemoteConfig = JsonMapper.ToObject<RemoteConfig>(MonoSingleton<GiftAccountBridge>.Instance.RemoteConfig());

            // When "remote_coins" exists and GameManager now has more coins than it records, only
            // the difference is added to the local balance, and the new count becomes the baseline.
            if (PlayerPrefs.HasKey("remote_coins")) {
                int remote_coins = PlayerPrefs.GetInt("remote_coins");
                int coins = GameManager.getInstance().Coins;
                // For example, a stored baseline of 100 with GameManager at 150 adds 50 local
                // coins and moves the baseline to 150.
                if (coins > remote_coins) {
                    MoneyManager.Instance.coins += (coins - remote_coins);
                    PlayerPrefs.SetInt("remote_coins", coins);
                    PlayerPrefs.Save();
                }
            }else {
                // On the first run, only the baseline is recorded, and nothing is credited.
                PlayerPrefs.SetInt("remote_coins", GameManager.getInstance().Coins);
                PlayerPrefs.Save();
            }

            HomeView.SetActive(true);
            FeverView.SetActive(false);
            var skinItems = SkinManager.Instance.PlaneSkins;
            foreach (var skinInfo in skinItems) {
                // A model is created for each entry with hasChecked set; the default list marks
                // only Plane1.
                if (skinInfo.hasChecked) {
                    var prefab = Resources.Load<GameObject>("Prefabs/Planes/" + skinInfo.image_name);
                    _curPlaneSkin = Instantiate(prefab, Plane.transform);
                }
            }
        }

        private void OnGameStart(Notification notification)
        {
            HomeView.SetActive(false);
            FeverView.SetActive(true);
        }

        private void OnGameRecreate(Notification notification)
        {
            HomeView.SetActive(true);
            FeverView.SetActive(false);
        }
    }
}
