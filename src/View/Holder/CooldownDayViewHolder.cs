/*
 * Shows a day's number, star progress, cover and maximum-reward line, and counts down to an end
 * time stored in PlayerPrefs under the day number. The label refreshes once per second, and
 * doWhenCountFinish runs once when the remainder is zero or less.
 */
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.View.HomeBox;
using System;
using UnityEngine;
using GiftUtils;
using BaseCore.Singleton;

namespace View.Holder
{
    public class CooldownDayViewHolder : MonoBehaviour
    {
        [HideInInspector]
        public Module.DayInfo dayInfo;
        public UILabel dayNumber;
        public UILabel rate;
        public UILabel coolDownLabel;
        public UILabel maxReward;
        public UISprite cover;
        public Action doWhenCountFinish;
        private bool CountFinish;
        private long endTimeStamp;


        void Start()
        {
            dayNumber.text = dayInfo.day.ToString();
            rate.text = dayInfo.collected_star + "/" + dayInfo.star_count;
            cover.spriteName = ResUtils.getDayCoverNameByIndex(dayInfo.day);
            string content = string.Format("Estimated income up to {0}", dayInfo.max_reward);
            maxReward.text = content;
            // long.Parse throws if nothing numeric is stored under this day's key, since GetString
            // then returns an empty string.
            endTimeStamp = long.Parse(PlayerPrefs.GetString(dayInfo.day.ToString()));
            setCoolDownLabel();
        }

        private void setCoolDownLabel()
        {
            cooldownRemainTime = endTimeStamp - TimeUtils.GetTimeStamp();
            coolDownLabel.text = TimeUtils.GetTimeFormat(cooldownRemainTime / 1000f);
        }

        private float m_deltaTime;
        private long cooldownRemainTime;

        private void Update()
        {
            if (cooldownRemainTime > 0)
            {
                m_deltaTime += Time.deltaTime;
                if (m_deltaTime >= 1)
                {
                    setCoolDownLabel();
                    // Keeps the overshoot past one second, so ticks stay about one second apart.
                    m_deltaTime--;
                }
            }
            else
            {
                // An end time already past at Start makes the first Update fire the callback.
                if (!CountFinish)
                {
                    CountFinish = true;
                    if (doWhenCountFinish != null)
                    {
                        doWhenCountFinish();
                    }
                }
            }
        }
    }
}
