/*
 * Bobs the TopRec object up and down forever while the holder is active, and defines string keys
 * naming bonus chest kinds. Enabling kills any previous sequence and builds a new loop, and
 * disabling pauses TopRec's tweens.
 */
using DG.Tweening;
using UIFrameWork;
using UnityEngine;

namespace NorsaRia.Scripts.View.HomeBox
{
    public class BonusChestConstant
    {
        public static string silver_chest = "silver_chest";
        public static string gold_chest = "gold_chest";
        public static string negative_chest = "negative_chest";
        public static string negative_video_chest = "negative_video_chest";
    }


    public class ClickUnlockHolder : MonoBehaviour
    {
        public UISprite Bg1;
        public UISprite Bg2;
        public UISprite Bg3;
        public GameObject TopRec;

        private Sequence _topRecSequence;

        private void OnDisable()
        {
            TopRec.transform.DOPause();
        }

        private void OnEnable()
        {
            // Every enable starts a new looping sequence in place of the last one.
            doAnim();
        }

        private void doAnim()
        {
            _topRecSequence.Kill();
            // Each loop moves TopRec to local y 155 over 1 second and then to 165 over 1 second;
            // -1 loops means it repeats until killed.
            _topRecSequence = DOTween.Sequence().Append(TopRec.transform.DOLocalMoveY(155, 1))
                .Append(TopRec.transform.DOLocalMoveY(165, 1))
                .SetLoops(-1);
        }
    }

}
