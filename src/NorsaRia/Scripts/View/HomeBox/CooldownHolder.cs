/*
 * Counts down to an end time set by SetCooldownTime. It refreshes a time label and turns the Point
 * sprite once per second, and runs doWhenCountFinish once when the remainder reaches zero. Update
 * also moves the Light sprite 10 units each frame, bouncing it between two thresholds and flipping
 * it half a turn at each turn. endTimeStamp and cooldownRemainTime are shared with subclasses.
 */
using DG.Tweening;
using GiftUtils;
using System;
using UnityEngine;

namespace NorsaRia.Scripts.View.HomeBox
{
    public class CooldownHolder : MonoBehaviour
    {
        public long CooldownRemainTime { get { return cooldownRemainTime; } }
        public UILabel Desc;
        public UISprite Point;
        public UISprite Light;

        public Action doWhenCountFinish;

        private bool CountFinish;
        protected long endTimeStamp;
        private float m_deltaTime;
        protected long cooldownRemainTime;

        private int _curLightRotate;
        private int _curPointRotate;

        private bool LightMoveUp = false;

        public void SetCooldownTime(long time)
        {
            endTimeStamp = TimeUtils.GetTimeStamp() + time;
            // A new cooldown finishes again, even after an earlier one has.
            CountFinish = false;
            ChangeDescText();
        }

        private void DoLightAnim()
        {
            // Moving down past y -138, the light is sent to -228, turned another half turn and
            // starts rising; rising past 138 mirrors this at 228.
            if (Light.transform.localPosition.y <= -138 && !LightMoveUp)
            {
                Light.transform.DOLocalMoveY(-228, 0, true);
                Light.transform.DOLocalRotate(new Vector3(0, 0, (_curLightRotate += 180) % 360), 0);
                LightMoveUp = true;
            }
            else if (Light.transform.localPosition.y >= 138 && LightMoveUp)
            {
                Light.transform.DOLocalMoveY(228, 0, true);
                Light.transform.DOLocalRotate(new Vector3(0, 0, (_curLightRotate += 180) % 360), 0);
                LightMoveUp = false;
            }
            Light.transform.localPosition = new Vector3(0, LightMoveUp ? Light.transform.localPosition.y + 10 : Light.transform.localPosition.y - 10);
        }

        private void ChangeDescText()
        {
            cooldownRemainTime = endTimeStamp - TimeUtils.GetTimeStamp();
            // The remainder goes to GetTimeFormat divided by 1000; at zero or below the label is
            // cleared, as happens on the final refresh in Update.
            Desc.text = cooldownRemainTime > 0 ? TimeUtils.GetTimeFormat(cooldownRemainTime / 1000f) : string.Empty;
        }


        private void Update()
        {
            if (cooldownRemainTime > 0)
            {
                m_deltaTime += Time.deltaTime;
                if (m_deltaTime >= 1)
                {
                    ChangeDescText();
                    ChangePointState();
                    // Subtracting one instead of zeroing keeps the overshoot, so 1.03 s leaves
                    // 0.03 s toward the next tick.
                    m_deltaTime--;
                }
            }
            else
            {
                // Before SetCooldownTime runs the remainder is 0, so the first Update already
                // fires the callback.
                if (!CountFinish)
                {
                    CountFinish = true;
                    ChangeDescText();
                    if (doWhenCountFinish != null)
                    {
                        doWhenCountFinish();
                    }
                }
            }

            DoLightAnim();
        }

        private void ChangePointState()
        {
            // Each tick turns Point a further -90 degrees over 0.9 s with an overshooting ease.
            this.Point.transform.DORotate(new Vector3(0, 0, (_curPointRotate -= 90) % 360), 0.9f).SetEase(Ease.OutBack);
        }

        private void OnDisable()
        {
            this.transform.DOPause();
        }
    }

}
