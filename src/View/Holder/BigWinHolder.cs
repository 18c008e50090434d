/*
 * Holds references to a close LoadingButton and a RewardBar.
 */
using UnityEngine;

namespace View.Holder
{
    public class BigWinHolder : MonoBehaviour
    {
        public View.Button.LoadingButton CloseButton;
        public RewardBar RewardBar;
        

    }
}
