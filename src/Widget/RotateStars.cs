/*
 * Manages a row of Star objects that fill up one by one and can fly off. curIndex counts how many
 * stars, from the front of the list, are shown. Add, Subtract and initFixedStars move that count.
 * fly sends every active star along a curved path, one after another. Each star that lands adds
 * one daily bonus star and is destroyed, and the caller's action runs once the last one arrives.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NorsaRia.Scripts;
using UIFrameWork;
using UnityEngine;

namespace Widget
{
    public class RotateStars : MonoBehaviour
    {
        public List<Star> Stars = new List<Star>();

        /// <summary>
        /// Index of the next star to show; it equals the number of stars shown from the front.
        /// </summary>
        private int curIndex;
        private int fliedStarCount = 0;
        private int readyFlyStarCount = 0;

        public void Add()
        {
            if (curIndex < Stars.Count)
            {
                Stars[curIndex++].show();
            }
        }

        public void Subtract()
        {
            // Expects at least one shown star, because the index is decremented before it is used.
            Stars[--curIndex].hide();
        }

        public void fly(Vector3 endPosition, System.Action action)
        {
            // Converts the target into a position relative to this object, matching the stars'
            // local coordinates.
            endPosition = endPosition - transform.localPosition;
            fliedStarCount = 0;
            readyFlyStarCount = 0;
            for (int i = 0; i < Stars.Count; i++)
            {
                Star star = Stars[i];
                if (!star.isActiveAndEnabled)
                {
                    continue;
                }

                // Counters start again at each call, so they count this flight's stars only.
                readyFlyStarCount += 1;
                // The delay uses the list index, inactive stars included. If stars 0 and 2 are
                // active, they leave at 0 s and 0.4 s. Every coroutine yields before running its
                // action, so readyFlyStarCount is final before any star moves.
                StartCoroutine(DelayAction(0.2f * i, () =>
                {
                    star.GetComponent<UISprite>().depth = 100;
                    // The path bends through a point 120 units right of the midpoint and takes 1.2
                    // s.
                    star.transform.DOLocalPath(new Vector3[]
                    {
                        star.transform.localPosition,
                        (star.transform.localPosition + endPosition) / 2 + new Vector3(120, 0, 0),
                        endPosition
                    }, 1.2f, PathType.CatmullRom, DG.Tweening.PathMode.Full3D, 10, null).OnComplete(() =>
                    {
                        fliedStarCount += 1;
                        // When only the last star lands, the callback fires, before that star's
                        // own bonus and destroy below.
                        if (fliedStarCount >= readyFlyStarCount)
                        {
                            action?.Invoke();
                        }

                        GameManager.getInstance().AddDailyBonusStars(1);
                        NGUITools.DestroyImmediate(star.gameObject);
                    });
                }));
            }

            // A flight with zero or one active star plays the single-star sound.
            if (readyFlyStarCount <= 1)
            {
                AudioController.Instance.SoundPlay("single_star", 1f);
            }
            else
            {
                AudioController.Instance.SoundPlay("multiple_stars", 1f);
            }
        }

        IEnumerator DelayAction(float delayTime, System.Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action.Invoke();
        }

        public void initFixedStars(int count)
        {
            // Asking for more stars than exist changes nothing. Stars beyond count are not hidden.
            if (count > Stars.Count)
            {
                return;
            }

            for (int i = 0; i < count; i++)
            {
                Stars[i].show();
            }

            curIndex = count;
        }

        public void showSingleStar()
        {
            // Shows the element at index 1, the second star, without changing curIndex.
            Stars[1].show();
        }
    }
}
