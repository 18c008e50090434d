/*
 * Plays a reward-coin effect. Seven coin sprites burst to random spots around this bar and then
 * fly to the title bar's coin icon. Two seconds after the call, TitleBar.showRewardCoins runs with
 * the count and the finish callback.
 */
using System;
using DG.Tweening;
using UIFrameWork;
using UnityEngine;
using Random = UnityEngine.Random;

namespace View
{
    public class CommonBars : MonoBehaviour
    {
        public TitleBar TitleBar;
        public Widget.GameButton BackButton;

        public void showRewardCoins(int rewardCounts, Action doWhenFinish)
        {
            AudioController.Instance.SoundPlay("coin_appear", 1.0f);
            for (int i = 0; i < 7; i++)
            {
                GameObject RewardCoins = Instantiate(Resources.Load<GameObject>("Prefabs/RewardCoins"), transform);
                RewardCoins.GetComponent<UISprite>().depth = 100;
                
                // Burst targets fall within ±150 local units on x and y.
                Vector3 targetPos = new Vector3(Random.Range(-150f, 150f), Random.Range(-150f, 150f), 0);
                
                // Adds the icon's and the title bar's local positions to reach the icon in this
                // object's space, then subtracts the coin's spawn position.
                Vector3 childPos = TitleBar.Coins.localPosition + this.TitleBar.transform.localPosition -
                                   RewardCoins.transform.localPosition;
                // Each coin starts after 0.1 to 0.6 seconds and moves for 0.8 + 0.2 + 1 = 2
                // seconds before being destroyed, so the last coins land by about 2.6 seconds.
                StartCoroutine(DelayAction(Random.Range(.1f, .6f), () =>
                {
                    (DOTween.Sequence().Append(RewardCoins.transform.DOLocalMove(targetPos, .8f))
                        .AppendInterval(.2f).Append(RewardCoins.transform.DOLocalMove(childPos, 1f))).AppendCallback(
                        () => { NGUITools.DestroyImmediate(RewardCoins); });
                }));
            }

            // This 2-second delay is not tied to the coin tweens, so the title bar update can
            // begin before the late coins arrive.
            StartCoroutine(DelayAction(2f, () => { TitleBar.showRewardCoins(rewardCounts, doWhenFinish); }));
        }


        /// <summary>
        /// Waits delayTime seconds and then runs action; nothing runs if the GameObject is
        /// deactivated or destroyed first.
        /// </summary>
        protected System.Collections.IEnumerator DelayAction(float delayTime, Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action();
        }
    }
}
