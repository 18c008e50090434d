/*
 * Holds a single UISprite reference for a reward item.
 */
using UnityEngine;

namespace View.Holder
{
    public class BigRewardItem : MonoBehaviour
    {
        public UISprite UiSprite;
    }
}
