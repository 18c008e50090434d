/*
 * Picks the coin sprite from reward at Start, so reward must be set before Start runs.
 */
using UnityEngine;

namespace Widget {
    public class CoinsNumber : MonoBehaviour {
        public UISprite Number;
        [HideInInspector]
        public int reward;

        private void Start() {
            Number.spriteName = GiftUtils.ResUtils.getCoinsSpriteByCount(reward);
        }
    }
}
