/*
 * Settings pop-up with a feedback button and a background-music toggle, whose state is stored
 * under the PlayerPrefs key open_bgm.
 */
using BaseCore.Singleton;
using Config;
using GiftCore.General;
using UIFrameWork;
using UnityEngine;
using DG.Tweening;

namespace View.Window
{
	public class UISettingWindow : UIWindowBase
	{
                float closeValue = 0f;
                float openValue = 0f;
		private bool isBgmOpen;
		protected override void SetWindowId()
		{
                        ID = WindowID.WindowID_Setting;
		}
		public GameObject Feedback;
		public UIToggle bgmToggle;
		private void Start()
		{
			UIEventListener.Get(Feedback).onClick = delegate (GameObject o) {
				AppUnityBridge.Instance.Feedback();
			};
			// A missing key means music is on; a stored 1 means on, and any other value means off.
			if (PlayerPrefs.HasKey("open_bgm"))
			{
				int openBgm = PlayerPrefs.GetInt("open_bgm");
				bgmToggle.value = openBgm == 1;
			}
			else
			{
				bgmToggle.value = true;
			}
		}

		/// <summary>
		/// Stores 1 or 0. When switched on, it resumes the music if the player is ready and
		/// otherwise starts the BGM clip with 1f; when switched off, it pauses the music.
		/// </summary>
		public void OnBgmToggleChanged(UIToggle bgmToggle)
		{
			if (bgmToggle.value)
			{
				PlayerPrefs.SetInt("open_bgm", 1);
				if (AudioController.Instance.isBGMReady())
				{
					AudioController.Instance.BGMResume();
				}
				else
				{
					AudioController.Instance.BGMPlay("BGM", 1f);
				}
			}
			else
			{
				PlayerPrefs.SetInt("open_bgm", 0);
				AudioController.Instance.BGMPause();
			}
		}


		public override void InitWindowOnAwake()
		{
			base.InitWindowOnAwake();
			InitWindowCoreData();
		}

		protected override void InitWindowCoreData()
		{
			base.InitWindowCoreData();
			windowData.windowType = UIWindowType.PopUp;
                        windowData.showMode = UIWindowShowMode.DoNothing;//if the setting btn can hide window you need opera it
			// Ignores navigation and puts a background collider behind the pop-up. onBackPressed
			// closes the window and destroys its object.
			windowData.navigationMode = UIWindowNavigationMode.IgnoreNavigation;
			windowData.colliderMode = UIWindowColliderMode.WithBg;
		}
		public void onBackPressed()
		{
			UICenterMasterManager.Instance.CloseWindow(ID);
			NGUITools.Destroy(this.gameObject);
		}
	}
}
