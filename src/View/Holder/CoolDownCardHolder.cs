/*
 * Shows a redeemed card's worth and currency text and counts down to an end time stored in
 * PlayerPrefs under the card's timestamp. The label refreshes once per second. When the remainder
 * reaches zero or less, doWhenCountFinish runs once and the label keeps its last text.
 */
using GiftUtils;
using System;
using UnityEngine;

namespace View.Holder
{
    public class CoolDownCardHolder : BaseCardHolder
    {
        public UILabel _labelCountDown;
        public Action doWhenCountFinish;

        private long endTimeStamp;

        private float m_deltaTime;
        private long cooldownRemainTime;

        private bool CountFinish;
        void Start()
        {
            worthLabel.text = _RedeemedCard.worth;
            currencyLabel.text = currencyDesc;
            // The PlayerPrefs key is card_timestamp as text; long.Parse throws if nothing numeric
            // is stored there.
            endTimeStamp = long.Parse(PlayerPrefs.GetString(_RedeemedCard.card_timestamp.ToString()));
            setCoolDownLabel();
        }


        private void setCoolDownLabel()
        {
            cooldownRemainTime = endTimeStamp - TimeUtils.GetTimeStamp();
            _labelCountDown.text = TimeUtils.GetTimeFormat(cooldownRemainTime / 1000f);

        }

        private void Update()
        {
            if (cooldownRemainTime > 0)
            {
                m_deltaTime += Time.deltaTime;
                if (m_deltaTime >= 1)
                {
                    setCoolDownLabel();
                    m_deltaTime--;
                }
            }
            else
            {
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
