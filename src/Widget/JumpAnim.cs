/*
 * Loops a squash-and-hop animation on a target sprite with DOTween, starting it from Start.
 * Restart builds a single sequence whose final callback replays it. Pause only sets a flag, so the
 * animation stops at the end of the current cycle.
 */
using DG.Tweening;
using UnityEngine;

namespace Widget
{
    public class JumpAnim : MonoBehaviour
    {
        public Transform TargetGameObject;
        private float KEY_1_TIME = 0.246f;

        private Tween sequenceTween;

        private bool isPaused = false;

        public void Restart()
        {
            // A call made while a cycle is playing is ignored, so a second sequence is not built
            // on top of the first.
            if (sequenceTween != null && sequenceTween.IsPlaying())
            {
                return;
            }

            isPaused = false;
            // Offsets scale with the sprite height and are measured from the y read here. For
            // height 100, the sprite dips 5 units, rises to 25 above startY, then lands back.
            int height = TargetGameObject.GetComponent<UISprite>().height;
            float startY = TargetGameObject.localPosition.y;
            Tweener t1 = TargetGameObject.DOScale(new Vector3(1.1f, 0.9f), KEY_1_TIME);
            Tweener t2 = TargetGameObject.DOLocalMoveY(startY - 0.05f * height, KEY_1_TIME);
            // Insert at 0 runs the move alongside the scale, so each step squashes and moves at
            // the same time.
            Sequence s1 = DOTween.Sequence().Append(t1).Insert(0, t2);

            Tweener t11 = TargetGameObject.DOScale(new Vector3(0.95f, 1f), KEY_1_TIME);
            Tweener t22 = TargetGameObject.DOLocalMoveY(startY + 0.25f * height, KEY_1_TIME);
            Sequence s2 = DOTween.Sequence().Append(t11).Insert(0, t22);

            Tweener t111 = TargetGameObject.DOScale(new Vector3(1, 1f), 0.164f);
            Tweener t222 = TargetGameObject.DOLocalMoveY(startY, 0.164f);
            Sequence s3 = DOTween.Sequence().Append(t111).Insert(0, t222);

            Tweener t1111 = TargetGameObject.DOScale(new Vector3(1.1f, 0.9f), 0.082f);
            Tweener t2222 = TargetGameObject.DOScale(new Vector3(1f, 1f), 0.131f);

            // One cycle lasts 1.869 s: a 1 s wait, then 0.246 + 0.246 + 0.164 + 0.082 + 0.131 s of
            // motion.
            sequenceTween = DOTween.Sequence().PrependInterval(1)
                .Append(s1).Append(s2).Append(s3).Append(t1111).Append(t2222).AppendCallback(() =>
                {
                    if (!isPaused)
                    {
                        sequenceTween.Restart();
                    }
                });
        }

        /// <summary>
        /// Clearing isPaused happens only in Restart, so a paused loop stays stopped until Restart
        /// is called again.
        /// </summary>
        public void Pause()
        {
            isPaused = true;
        }


        private void Start()
        {
            Restart();
        }
    }
}
