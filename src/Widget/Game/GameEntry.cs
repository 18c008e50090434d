/*
 * Entry point for one mini-game. It keeps the GameInfo passed to setGameInfo and switches between
 * lit and gray visuals as Active and End are called. On Play it opens the window that matches
 * entryType and passes that GameInfo as context data. RefreshUI creates a star display on first
 * need and shows one star per collected star. Play does nothing until Active has run, and nothing
 * again after End.
 */
using System;
using Module;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;

namespace Widget.Game
{
    public class GameEntry : BaseGame
    {
        public enum EntryType
        {
            None,
            Spin,
            Slot,
            QuickHit
        }

        public GameObject LightWheel;
        public GameObject LightTouch;
        public GameObject GrayWheel;
        public GameObject GrayTouch;

        public static float WHEEL_HEIGTH = 220;
        public static float STAR_HEIGHT = 80;

        private RotateStars RotateStars;

        private GameInfo GameInfo;

        // 游戏是否激活
        protected bool ActivedGame = false;

        public EntryType entryType;

        public override void Play()
        {
            // ActivedGame is set by Active and cleared by End, so taps outside that window are
            // ignored.
            if (!ActivedGame)
            {
                return;
            }

            // EntryType.None matches no case, so the invalid id is the one passed to ShowWindow.
            WindowID windowid = WindowID.WindowID_Invaild;
            switch (entryType)
            {
                case EntryType.Spin:
                {
                    windowid = WindowID.WindowID_Game_LuckySpin;
                    break;
                }
                case EntryType.Slot:
                {
                    windowid = WindowID.WindowID_Game_Slot;
                    break;
                }
                case EntryType.QuickHit:
                {
                    windowid = WindowID.WindowID_Game_QuickHit;
                    break;
                }
            }

            // The opened window receives the GameInfo stored by setGameInfo, wrapped as
            // DataGameInfoFromMap context data.
            UICenterMasterManager.Instance.ShowWindow(windowid,
                new ShowWindowData()
                {
                    contextData = new DataGameInfoFromMap()
                    {
                        GameInfoData = GameInfo,
                    }
                });
        }

        public override void Active()
        {
            _uiButton.enabled = true;
            ActivedGame = true;
            GrayTouch.SetActive(false);
            LightTouch.SetActive(true);
            GrayWheel.SetActive(false);
            LightWheel.SetActive(true);
        }

        public override void End()
        {
            // Disables the button and clears the gate so Play returns early; the wheel turns gray
            // while the touch visual stays lit.
            _uiButton.enabled = false;
            ActivedGame = false;
            GrayWheel.SetActive(true);
            LightWheel.SetActive(false);
            GrayTouch.SetActive(false);
            LightTouch.SetActive(true);
        }

        public override RotateStars GetRotateStars()
        {
            return this.RotateStars;
        }

        public override void setGameInfo(GameInfo GameInfoParam)
        {
            this.GameInfo = GameInfoParam;
        }

        public override GameInfo getCurGameInfo()
        {
            return GameInfo;
        }

        public override void RefreshUI()
        {
            // Needs setGameInfo to have been called first. With zero collected stars nothing is
            // created or changed.
            if (GameInfo.collected_star > 0)
            {
                // The Stars prefab is instantiated under this object only once; later refreshes
                // reuse the same RotateStars.
                if (null == RotateStars)
                {
                    GameObject StarObj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load<GameObject>("Prefabs/Stars"), gameObject.transform, false);
                    RotateStars = StarObj.GetComponent<RotateStars>();
                }

                // If collected_star exceeds the prefab's star count, initFixedStars returns and
                // the stars stay as they were.
                RotateStars.initFixedStars(GameInfo.collected_star);
            }
        }
    }
}
