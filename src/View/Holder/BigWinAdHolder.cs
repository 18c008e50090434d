/*
 * In Start, gives RewardBar the reward amount and makes LoadingButton's click run DoWhenClosed;
 * the delegate is copied then, so later reassignment is not seen.
 */
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using System;
using UnityEngine;
using View.Button;
using Bridge.Data;
using BaseCore.Singleton;

namespace View.Holder
{
    public class BigWinAdHolder : MonoBehaviour
    {
        [HideInInspector]
        public int reward;

        public RewardBar RewardBar;
        public LoadingButton LoadingButton;

        public Action DoWhenClosed;
        void Start()
        {
            RewardBar.reward= reward;
            LoadingButton.OnButtonClick = DoWhenClosed;
        }
    }
}
