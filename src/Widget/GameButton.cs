/*
 * UI button that runs the base click handling, plays the "game_btn" sound, then calls the optional
 * doWhenButtonClick callback.
 */
using System;
using UIFrameWork;
using UnityEngine;


namespace Widget
{
    public class GameButton: UIButton
    {
        public Action doWhenButtonClick;
        
        protected override void OnClick()
        {
            base.OnClick();
            AudioController.Instance.SoundPlay("game_btn", 1f);
            doWhenButtonClick?.Invoke();
        }
    }
}
