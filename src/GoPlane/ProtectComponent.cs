/*
 * Animates the shield sprite with DOTween fades and then hides the shield's object. OnGameStart
 * waits 1.5 s, blinks twice, fades out, restores full alpha and deactivates. EnergySkillStop
 * blinks once, fades out and deactivates without restoring alpha.
 */
using DG.Tweening;
using UnityEngine;
using BaseCore.Singleton;
using NotificationCenter;

namespace GoPlane
{
    public class ProtectComponent : MonoBehaviour
    {
        public SpriteRenderer SpriteRenderer;
        public void OnGameStart()
        {
            Sequence circle = createFadeTween();
            Sequence circle2 = createFadeTween();
            Sequence s = DOTween.Sequence();
            // Total length: 1.5 s wait, plus two 1 s blinks, plus a 0.5 s fade-out, gives 4 s
            // before the callback runs.
            s.PrependInterval((1.5f))
            .Append(circle)
            .Append(circle2)
            .Append(SpriteRenderer.DOFade(0,0.5f))
            .AppendCallback(()=>{
                Debug.Log("AppendCallback");
                // A zero-duration fade sets alpha back to 1 at once, so the sprite is opaque the
                // next time its object is enabled.
                SpriteRenderer.DOFade(1,0);
                this.gameObject.SetActive(false);
            });
        }

        private Sequence createFadeTween()
        {
            Tweener t1 = SpriteRenderer.DOFade(0, 0.5f);
            Tweener t2 = SpriteRenderer.DOFade(1, 0.5f);
            // One blink is a 0.5 s fade to transparent followed by a 0.5 s fade back to opaque.
            Sequence circle = DOTween.Sequence().Append(t1).Append(t2);
            return circle;
        }

        public void EnergySkillStop()
        {
            Sequence circle = createFadeTween();

            Sequence s = DOTween.Sequence();
            s.Append(circle)
            .Append(SpriteRenderer.DOFade(0,0.5f))
            .AppendCallback(()=>{
                Debug.Log("AppendCallback");
                this.gameObject.SetActive(false);
            });
        }
    }
}
