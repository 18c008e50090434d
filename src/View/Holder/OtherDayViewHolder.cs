/*
 * Shows a day's number, a cover sprite chosen by day, and an "Estimated income up to" line from
 * dayInfo, all set once in Start.
 */
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.View.HomeBox;
using UnityEngine;
using View.Window;
using GiftUtils;


namespace View.Holder
{
    public class OtherDayViewHolder : MonoBehaviour
    {
        [HideInInspector]
        public Module.DayInfo dayInfo;
        public UILabel dayNumber;
        public UILabel maxReward;
        public UISprite cover;

        void Start()
        {
            dayNumber.text = dayInfo.day.ToString();
            cover.spriteName = ResUtils.getDayCoverNameByIndex(dayInfo.day);
            string content = string.Format("Estimated income up to {0}", dayInfo.max_reward);
            maxReward.text = content;
        }




    }
}
