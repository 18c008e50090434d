/*
 * Runs a timed tapping game. On enable, the tap button slides into place and a start countdown
 * appears; when it ends, presses on the button or cat sprite count as hits, each spawning five
 * flying particles and a coin popup. A coroutine counts game time down in 50 ms steps, then stops
 * presses and sends the hit count as the score through the bridge with OnHitReward as callback.
 */
using Bridge.Data;
using BaseCore.Singleton;
using DG.Tweening;
using NorsaRia.Scripts.Bridge;
using GiftCore;
using GiftUtils;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UIFrameWork;
using UnityEngine;
using Widget;
using View.Window;
using View.Data;
using NorsaRia.Scripts;

namespace View.Holder
{
    public class TapCatHolder : BaseCatHolder
    {
        public GameObject TapButton;
        public UISprite TapCat;
        /// <summary>
        /// Presses are ignored while false: before the start countdown ends and after the game
        /// timer runs out.
        /// </summary>
        private bool isBegining = false;
        public UILabel coinsAmount;
        public UILabel countDownTime;
        public CountDownLabel beginCountLabel;
        public Callback OnHitReward;
        int coins = 0;

        /// <summary>
        /// Time.time of the last counted press; presses within m_intervalTime of it are not
        /// counted.
        /// </summary>
        private float m_totalTime = 0;
        /// <summary>
        /// 50 ms serves both as the minimum gap between counted hits and as the timer step.
        /// </summary>
        private float m_intervalTime = 0.05f;
        readonly TimeSpan _interval = new TimeSpan(0, 0, 0, 0, 50);
        private void OnEnable()
        {
            coins = 0;
            coinsAmount.text = "x " + coins;
            // Duration is in milliseconds; multiplying by 10000 converts to ticks, so 10000 ms
            // shows 10 seconds.
            countDownTime.text = TimeUtils.Parse2FloatSecond(new TimeSpan(this.GameInfo.game_config.game_duration_time * 10000));
            this.isBegining = false;
            //滚动TapButton

            TapButton.transform.DOLocalMoveY(-604, 1f)
                 .OnComplete(() =>
                 {
                     beginCountLabel.gameObject.SetActive(true);
                 });
        }
        void Start()
        {
            UIEventListener l = UIEventListener.Get(TapButton);
            l.onPress = onCatPressed;

            UIEventListener.Get(TapCat.gameObject).onPress = onCatPressed;
            // Start countdown done: hide it, start the game timer and accept presses.
            beginCountLabel.CountFinish = () =>
            {
                beginCountLabel.gameObject.SetActive(false);
                StartCoroutine(CountDown(GameInfo.game_config.game_duration_time));
                isBegining = true;
            };
        }


        private void onCatPressed(GameObject o, bool state)
        {
            if (!isBegining)
            {
                return;
            }
            if (GameInfo.game_level == 2)
            {
                TapCat.spriteName = state ? "catPressed_gold@3x" : "catNormal_gold@3x";
            }
            else {
                TapCat.spriteName = state ? "catPressed@3x" : "catNormal@3x";
            }

            // Only press-downs are counted, and at most one per 50 ms; releases only swap the
            // sprite back.
            if (state && (Time.time - m_totalTime >= m_intervalTime))
            {
                m_totalTime = Time.time;
                AudioController.Instance.SoundPlay("cat");
                CountCoins();
            }
        }

        public void CountCoins()
        {
            Vector3 startPos = new Vector3(0, 500);
            for (int i = 0; i < 5; i++)
            {
                List<Vector3> point = new List<Vector3>();
                GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/SingleSprite"), this.transform);
                go.transform.localPosition = new Vector3(0, 200);
                UISprite us = go.GetComponent<UISprite>();
                UIAtlas atlas = Resources.Load<UIAtlas>("Atlas/TapCat");
                us.atlas = atlas;
                
                us.spriteName = UnityEngine.Random.Range(0, 2) == 0 ? "img_star@3x" : "img_triangle@3x";
                us.MakePixelPerfect();
                go.transform.localScale = new Vector3(1.2f, 1.2f);

                // Control points: p0 near the start, p1 raised 100 and shifted 100 to a random
                // side, p2 lowered 800 and shifted 600 to a random side, each jittered.
                Vector3 p0 = startPos + GetRandomeLocation(40, 20);
                Vector3 p1 = startPos + GetRandomeLocation(20, 20) + new Vector3(UnityEngine.Random.Range(0, 2) == 0 ? 100 : -100, 100);
                Vector3 p2 = startPos + GetRandomeLocation(NGUITools.screenSize.x / 3, 220) + new Vector3(UnityEngine.Random.Range(0, 2) == 0 ? 600 : -600, -800);
                // Samples the curve at 11 points, t = 0, 0.1, up to 1.
                for (int c = 0; c <= 10; c++)
                {
                    point.Add(Cala(c / 10f, p0, p1, p2));
                }
                var sequence = DOTween.Sequence()
                    .Append(go.transform.DOLocalPath(point.ToArray(), 1.5f, PathType.CatmullRom, PathMode.Full3D, 10));
                // The particle is destroyed when its 1.5 s path ends, matching the fade duration.
                sequence.OnComplete(() =>
                {
                    NGUITools.Destroy(go);
                    point.Clear();
                });
                TweenAlpha ta = go.AddComponent<TweenAlpha>();
                ta.from = 1f;
                ta.to = 0.3f;
                ta.duration = 1.5f;
                ta.PlayForward();

            }
            GameObject coinGo = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/HitCoins"), this.transform);

            int v = NGUITools.RandomRange(-100, 100);
            coinGo.GetComponent<TweenPosition>().to = new Vector3(v, 800);
            coinGo.SetActive(true);
            coinGo.GetComponent<HitCoins>().coinsCount.text = string.Format("+{0}", GameInfo.game_config.coin_count_for_one_hit);
            coins += GameInfo.game_config.coin_count_for_one_hit;
            coinsAmount.text = "x " + coins;

        }
        private Vector3 GetRandomeLocation(float x, float y)
        {
            return new Vector3(UnityEngine.Random.Range(-x, x), UnityEngine.Random.Range(-y,y));
        }
        /// <summary>
        /// Quadratic Bezier: (1-t)^2 p0 + 2(1-t)t p1 + t^2 p2; at t = 0.5 this is 0.25 p0 + 0.5 p1
        /// + 0.25 p2.
        /// </summary>
        private Vector3 Cala(float t, Vector3 p0, Vector3 p1, Vector3 p2)
        {
            float r = 1 - t;
            float t2 = t * t;
            float r2 = r * r;
            float r3 = r2 * r;
            float t3 = t2 * t;
            Vector3 vec = r2 * p0;
            vec += 2 * r * t * p1;
            vec += t2 * p2;
            return vec;
        }
        System.Collections.IEnumerator CountDown(long TimeInMS)
        {
            // Both counters start from the same duration and drop 50 ms per step, so 3000 ms takes
            // 60 steps of at least 0.05 s each.
            TimeSpan _timeSpan = new TimeSpan(TimeInMS * 10000);
            while (TimeInMS > 0L)
            {
                yield return new WaitForSeconds(m_intervalTime);
                TimeInMS -= 50;
                _timeSpan -= _interval;
                countDownTime.text = TimeUtils.Parse2FloatSecond(_timeSpan);
            }
            isBegining = false;
            PlayGameRequest playGameRequest = new PlayGameRequest();
            playGameRequest.game_id = GameInfo.game_id;
            playGameRequest.game_level = GameInfo.game_level;
            // coins is hits times the per-hit amount, so dividing recovers the hit count, for
            // example 60 / 5 = 12; Max keeps a per-hit amount of 0 from dividing by zero.
            playGameRequest.score = coins / Math.Max(GameInfo.game_config.coin_count_for_one_hit, 1);
            Gift3Bridge.Instance.PlayGame(playGameRequest, OnHitReward);


        }



    }
}
