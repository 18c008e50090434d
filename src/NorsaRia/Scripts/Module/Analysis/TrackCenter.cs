/*
 * Tracks which day of play the user is on and sends guide and game analytics events through
 * AppUnityBridge. OnG3GameStart turns the first-launch date saved in PlayerPrefs into the day
 * number, so it must run before OnPlayGame for the labels to count past day 1.
 */
using System;
using System.Globalization;
using BaseCore.Singleton;
using Config;
using GiftCore;
using GiftCore.General;
using Module;
using Module.Game;
using UnityEngine;
using View.Window;

namespace NorsaRia.Scripts.Module.Analysis
{
    public class TrackCenter : Singleton<TrackCenter>
    {
        public int PlayLuckySpinTimes { get; set; }

        /// <summary>
        /// Day 1 is the first day; OnG3GameStart adds whole elapsed days to this.
        /// </summary>
        private int _day = 1;

        public int CurrentDay
        {
            get { return _day; }
            set { _day = value; }
        }

        public void OnG3GameStart()
        {
            if (PlayerPrefs.HasKey(PlayerPrefsConstant.KEY_G3_START_DAY))
            {
                DateTime dateTime;
                if (DateTime.TryParse(PlayerPrefs.GetString(PlayerPrefsConstant.KEY_G3_START_DAY), CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                {
                    TimeSpan timeSpan = (DateTime.Now - dateTime);
                    // The cast truncates: a start 2.7 days ago adds 2, turning day 1 into day 3. A
                    // failed parse leaves the day unchanged.
                    _day += (int)timeSpan.TotalDays;
                }
            }
            else
            {
                // The first run saves the current time in invariant culture, so the later TryParse
                // can read it back; the day stays 1.
                PlayerPrefs.SetString(PlayerPrefsConstant.KEY_G3_START_DAY, DateTime.Now.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// 引导点击事件
        /// </summary>
        /// <param name="guideStep"></param>
        public void OnGuideClick(UIGuideWindow.GuideStep guideStep)
        {
            AppUnityBridge.Instance.OnEvent(EventID.GUIDE_PATH, "guideinfo", guideStep.ToString());
        }

        public void OnPlayGame(string gameId, int level, int times)
        {
            // Day 1 labels include the play count: day 1, SlotsStar, level 2 and times 3 give
            // 1_SlotsStar2_3, while day 4 gives 4_SlotsStar2.
            if (_day <= 1)
            {
                AppUnityBridge.Instance.OnEvent(EventID.DAY_USER_PATH, "gameinfo", _day + "_" + gameId + level + "_" + times);
            }
            else
            {
                AppUnityBridge.Instance.OnEvent(EventID.DAY_USER_PATH, "gameinfo", _day + "_" + gameId + level);
            }
        }
    }
}
