/*
 * Shows the reward as "x N" in AmountLabel once in Start, so reward must be set before the first
 * frame; later changes are not displayed.
 */
using Bridge.Data;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using GiftUtils;
using LitJson;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;

namespace View
{
    public class RewardBar : MonoBehaviour
    {
        [HideInInspector]
        public int reward = 0;

        void Start()
        {
            AmountLabel.text = string.Format("x {0}", reward);
        }

        public UILabel AmountLabel;
    }
}
