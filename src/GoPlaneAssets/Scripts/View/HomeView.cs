/*
 * Home screen. Start wires PlayButton to OnPlayButtonClick, which broadcasts GameStart. The
 * settings and store buttons only activate their panels.
 */
using BaseCore.Singleton;
using NotificationCenter;
using UnityEngine;
using UnityEngine.UI;

namespace GoPlaneAssets.Scripts.View
{
    public class HomeView: MonoBehaviour
    {
        public Button PlayButton;
        private UnityEngine.Events.UnityAction _unityAction;
        public GameObject SkinView;
        public GameObject SettingView;


        // Start is called before the first frame update
        void Start()
        {
            // A new click event replaces any listeners assigned in the Inspector, leaving
            // OnPlayButtonClick as the only handler.
            Button.ButtonClickedEvent onClick = new Button.ButtonClickedEvent();
            onClick.AddListener(OnPlayButtonClick);
            PlayButton.onClick = onClick;
        }

        void OnPlayButtonClick()
        {
            Singleton<NotificationController>.Instance.SendNotification(GameNotification.GameStart);
        }

        public void OnSettingClick()
        {
            SettingView.SetActive(true);
        }

        public void OnStoreClick()
        {
            SkinView.SetActive(true);
        }
    }
}
