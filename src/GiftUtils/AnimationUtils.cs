/*
 * Builds an endlessly looping squash-and-bounce tween for a button transform with DOTween. Each
 * Append adds a scale step after the previous one, and each Insert starts a vertical move at that
 * step's start time, so the squash and the height change run together.
 */
using UnityEngine;
using DG.Tweening;

namespace GiftUtils
{
    // 动画工具
    public class AnimationUtils
    {
        public static Sequence GetBtnPunchAnim(Transform find, float localPositionY, int height)
        {
            // Durations 0.325, 0.195 and then 0.13 five times give step starts 0, 0.325, 0.52,
            // 0.65, 0.78, 0.91 and 1.04, matching the Insert offsets. Offsets alternate in sign
            // and shrink, scaled by height/2 from localPositionY: height 100 first lifts about 5
            // units, then dips about 2.5. The last step returns to scale 1 and localPositionY, so
            // each loop starts where it ended; SetLoops(-1) repeats until the caller stops the
            // returned Sequence.
            Sequence s = DOTween.Sequence()
                .Append(find.DOScale(new Vector3(1.1f, 0.9f), 0.325f))
                .Insert(0f, find.DOLocalMoveY(localPositionY + 0.100000024f * height / 2f, 0.325f, false))
                .Append(find.DOScale(new Vector3(0.95f, 1.05f), 0.195f))
                .Insert(0.325f, find.DOLocalMoveY(localPositionY + -0.049999952f * height / 2f, 0.195f, false))
                .Append(find.DOScale(new Vector3(1.05f, 0.975f), 0.13f))
                .Insert(0.52f, find.DOLocalMoveY(localPositionY + 0.024999976f * height / 2f, 0.13f, false))
                .Append(find.DOScale(new Vector3(0.975f, 1.015f), 0.13f))
                .Insert(0.65f, find.DOLocalMoveY(localPositionY + -0.014999986f * height / 2f, 0.13f, false))
                .Append(find.DOScale(new Vector3(1.015f, 0.995f), 0.13f))
                .Insert(0.78f, find.DOLocalMoveY(localPositionY + 0.004999995f * height / 2f, 0.13f, false))
                .Append(find.DOScale(new Vector3(0.985f, 1.005f), 0.13f))
                .Insert(0.91f, find.DOLocalMoveY(localPositionY + -0.004999995f * height / 2f, 0.13f, false))
                .Append(find.DOScale(new Vector3(1.0f, 1.0f), 0.13f))
                .Insert(1.04f, find.DOLocalMoveY(localPositionY + 0.0f * height / 2f, 0.13f, false))
                .SetLoops(-1);
            return s;
        }
    }
}
