/*
 * Base for a box with a countdown. SetEndTimeStamp turns a remaining duration into an absolute end
 * time, and Update refreshes the label about once a second while time remains. At zero it shows
 * the idle text, starts a looping shake or jump tween and calls doWhenCountFinish once. Subclasses
 * supply their setup through InitInAwake and InitInStart, and their own click handling.
 */
using System;
using DG.Tweening;
using GiftUtils;
using UnityEngine;

namespace View
{
    public abstract class BaseBox : MonoBehaviour
    {
        public UISprite Box;
        public UILabel Desc;

        protected string IdleText = String.Empty;

        protected bool NeedJump;
        public Action doWhenCountFinish;
        private bool CountFinish;

        private void Awake()
        {
            InitInAwake();
        }

        private void Start()
        {
            InitInStart();
        }

        public abstract void OnBoxClick();

        protected abstract void InitInAwake();

        protected abstract void InitInStart();

        /// <summary>
        /// The argument is an offset added to the current timestamp; ChangeDescText later divides
        /// the remainder by 1000 before formatting it.
        /// </summary>
        public void SetEndTimeStamp(long time)
        {
            endTimeStamp = time + TimeUtils.GetTimeStamp();
            // A new cooldown finishes again, even after an earlier one has.
            CountFinish = false;
            ChangeDescText();
        }

        /// <summary>
        /// needJump plays a scale shake together with a jump up, then a jump down, looped forever.
        /// Hiding only pauses the tweens on the box transform.
        /// </summary>
        protected void ChangeAnimState(bool isShow, bool needJump = false)
        {
            var originPos = Box.gameObject.transform.localPosition;

            if (isShow)
            {
                if (needJump)
                {
                    DOTween.Sequence().Append(Box.gameObject.transform.DOShakeScale(1, 0.3f, 5, 180))
                        .Join(Box.gameObject.transform.DOLocalJump(originPos + new Vector3(0, 40), 0.3f, 2, 0.4f))
                        .Append(Box.gameObject.transform.DOLocalJump(originPos - new Vector3(0, 40), 0.3f, 1, 0.6f))
                        .SetLoops(-1);
                }
                else
                {
                    Box.gameObject.transform.DOShakeScale(2, 0.3f, 3, 60).SetLoops(-1);
                }
            }
            else
            {
                Box.gameObject.transform.DOPause();
            }
        }

        private void ChangeDescText()
        {
            // The remainder is recomputed from the fixed end time, so slow frames do not make it
            // drift; an end 10000 ahead gives 10.0 to GetTimeFormat.
            cooldownRemainTime = endTimeStamp - TimeUtils.GetTimeStamp();
            Desc.text = cooldownRemainTime > 0
                ? TimeUtils.GetTimeFormat(cooldownRemainTime / 1000.0f)
                : IdleText;
        }

        protected long endTimeStamp;

        private float m_deltaTime;
        protected long cooldownRemainTime;

        // Update is called once per frame
        void Update()
        {
            if (cooldownRemainTime > 0)
            {
                // The idle animation is paused on every frame while the countdown runs.
                ChangeAnimState(false);
                m_deltaTime += Time.deltaTime;
                if (m_deltaTime >= 1f)
                {
                    ChangeDescText();
                    // Subtracting one instead of resetting keeps the leftover fraction, so label
                    // updates stay about one second apart.
                    m_deltaTime--;
                }
            }
            else
            {
                // CountFinish is reset by SetEndTimeStamp, so the finish callback fires once for
                // each countdown.
                if (!CountFinish)
                {
                    CountFinish = true;
                    ChangeDescText();
                    ChangeAnimState(true, NeedJump);
                    if (doWhenCountFinish != null) doWhenCountFinish();
                }
            }
        }
    }
}
