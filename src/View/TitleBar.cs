/*
 * Shows the player's coins against the level's required amount as a label and progress bar,
 * refreshing on enable and whenever GameManager raises onCurCoinsChanged. showRewardCoins animates
 * a reward into the bar in steps from a coroutine, queuing behind any count still running. It then
 * snaps to the exact total, flashes a highlight bar and calls the finish callback. The glow and
 * brush objects show whenever the bar is full.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NorsaRia.Scripts;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;
using View.Data;
using View.Window;

namespace View
{
    public class TitleBar : MonoBehaviour
    {
        public UILabel ExpValue;
        public UIProgressBar ExpProgress;
        public UIProgressBar HighLightProgress;
        public Transform Coins;
        /// <summary>
        /// Local copies of Coins and LevelExp; the reward animation counts up from curExp rather
        /// than rereading GameManager.
        /// </summary>
        int curExp;
        int totalExp;
        public GameObject HqprogressGlow;
        public GameObject HqprogressBrush;

        void Start()
        {
            // Subscribed in Start and removed in OnDestroy, so the bar still receives changes
            // while disabled.
            GameManager.getInstance().onCurCoinsChanged += setupExp;
        }

        void OnDestroy()
        {
            GameManager.getInstance().onCurCoinsChanged -= setupExp;
        }

        void OnEnable()
        {
            setupExp();
        }

        public void setupExp()
        {
            curExp = GameManager.getInstance().Coins;
            totalExp = GameManager.getInstance().LevelExp;

            // A non-positive target shows an empty bar instead of dividing by it.
            if (totalExp <= 0)
            {
                ExpValue.text = curExp + "/" + totalExp;
                ExpProgress.value = 0f;
            }
            else
            {
                ExpValue.text = curExp + "/" + totalExp;
                ExpProgress.value = curExp * 1f / totalExp;
            }

            HqprogressGlow.SetActive(ExpProgress.value >= 1f);
            HqprogressBrush.SetActive(ExpProgress.value >= 1f);
        }

        public void showRewardCoins(int rewardCoins, Action doWhenFinish = null)
        {
            AudioController.Instance.SoundPlay("get_gold_fly");
            StartCoroutine(TickProgress(rewardCoins, doWhenFinish));
        }

        public float TickTime = 0.6f;
        /// <summary>
        /// Busy flag shared by TickProgress runs: a second call waits until the first finishes
        /// counting before it starts.
        /// </summary>
        bool isFree = true;

        IEnumerator TickProgress(int reward, Action doWhenFinish)
        {
            if (!isFree)
            {
                yield return new WaitUntil(() => isFree);
            }

            isFree = false;

            int orginalCurExp = curExp;
            int orginalReward = reward;

            float interval = UnityEngine.Random.Range(0.1f, 0.08f);
            // The step size spreads the reward over about TickTime / interval ticks: a reward of
            // 60 with interval 0.1 gives 60 / 6 = 10 per tick. Small rewards still step by at
            // least 1.
            int IntervalCount = Mathf.Max(1, (int) (reward / (TickTime / interval)));

            while (reward > 0)
            {
                yield return new WaitForSeconds(interval);
                // The last step can pass the reward; after the loop, the bar and label are set to
                // the exact sum.
                reward -= IntervalCount;
                curExp = curExp + IntervalCount;
                ExpProgress.value = curExp * 1f / totalExp;
                ExpValue.text = curExp + "/" + totalExp;
            }

            ExpProgress.value = (orginalCurExp + orginalReward) * 1f / totalExp;
            ExpValue.text = (orginalCurExp + orginalReward) + "/" + totalExp;

            // Released before the highlight flash, so a queued reward can start counting while the
            // flash plays.
            isFree = true;

            HighLightProgress.gameObject.SetActive(true);
           
            HighLightProgress.value = ExpProgress.value;
            // Expects a child named HighLight with a TweenAlpha, which fades up to 0.9 over 0.3 s
            // and then back down.
            TweenAlpha tweenAlpha =HighLightProgress.transform.Find("HighLight").GetComponent<TweenAlpha>();
            tweenAlpha.from = 0;
            tweenAlpha.to = 0.9f;
            tweenAlpha.duration = 0.3f;
            tweenAlpha.PlayForward();
            yield return new WaitForSeconds(0.3f);
            tweenAlpha.PlayReverse();
            yield return new WaitForSeconds(0.3f);
            if (doWhenFinish != null)
            {
                doWhenFinish();
            }
        }

        /// <summary>
        /// Hides a showing guide and clears its flag before opening the wallet window.
        /// </summary>
        public void OpenWalletWindow()
        {
            if (UIGuideWindow.CheckGuideIsShowing())
            {
                UICenterMasterManager.Instance.HideWindow(WindowID.WindowID_Guide);
                UIGuideWindow.SetGuideIsShowState(false);
            }

            UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Wallet);
        }
    }
}
