/*
 * In Start, shows the reward as "x N" with its source text and points CoolButton's click at
 * doWhenClosed.
 */
using Bridge.Data;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.View.HomeBox;
using GiftUtils;
using System;
using UnityEngine;
using Widget;
using BaseCore.Singleton;

namespace View.Holder
{
    public class BigWinNoAdHolder : MonoBehaviour
    {
        [HideInInspector]
        public int reward;
        [HideInInspector]
        public string rewardFrom;

        public UILabel rewardLabel;
        public UILabel fromLabel;

        public Action doWhenClosed;
        public GameButton CoolButton;
        void Start()
        {
            rewardLabel.text = "x " + reward;
            fromLabel.text = rewardFrom;
            // The delegate value is copied here, so assigning doWhenClosed after Start changes
            // nothing.
            CoolButton.doWhenButtonClick = doWhenClosed;
            
        }
    }
}
