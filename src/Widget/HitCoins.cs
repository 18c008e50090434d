/*
 * Holds a coin-count label; onTweenerFinish destroys this object immediately, so it is called
 * once, at the end.
 */
using UIFrameWork;
using UnityEngine;

namespace Widget
{
    public class HitCoins : MonoBehaviour
    {
        public UILabel coinsCount;

        public void onTweenerFinish()
        {
            NGUITools.DestroyImmediate(gameObject);
        }
    }
}
