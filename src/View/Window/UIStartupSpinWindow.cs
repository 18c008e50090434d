/*
 * Spins a wheel once and then shows the big-win window with the user's current coin total.
 * startSpin adds a TweenRotation to spinContainer that turns it to -2880 degrees (eight full
 * turns) over 5 s on the given curve. It registers onFinishSpin as the finish handler. isPlaying
 * blocks a new spin until the big-win window has been closed.
 */
namespace View.Window {
    using System;
    using System.Collections;
    using LitJson;
    using UnityEngine;

    public class UIStartupSpinWindow : MonoBehaviour {
        public GameObject spinContainer;
        public AnimationCurve AnimationCurve;
        private bool isPlaying;

        public void startSpin() {
            if (isPlaying)
                return;
            isPlaying = true;
            var rot = spinContainer.AddComponent<TweenRotation>();
            rot.to = new Vector3(0, 0, -2880);
            rot.duration = 5;
            rot.style = UITweener.Style.Once;
            rot.animationCurve = AnimationCurve;

            // The handler is bound by the method name "onFinishSpin", so renaming that method
            // breaks the link. The empty parameter array matches its signature, which takes no
            // parameters.
            var eventDelegate = new EventDelegate(this, "onFinishSpin") {
                mParameters = new EventDelegate.Parameter[0]
            };
            rot.onFinished.Add(eventDelegate);
        }

        public void onFinishSpin() {
            // Coins are read from the bridge's user info JSON when the spin ends, not when it
            // starts.
            var coins =
                JsonMapper.ToObject<Module.User.UserInfo>(GiftAccountBridge.Instance.UserInfo()).coins;
            StartCoroutine(DelayAction(0.3f, () => {
                UIFrameWork.UICenterMasterManager.Instance.ShowWindow(UIFrameWork.WindowID.WindowID_BigWin,
                    new UIFrameWork.Model.ShowWindowData {
                        contextData = new Data.DataBigWin {
                            reward = coins,
                            rewardFrom = "Starter Reward",
                            doWhenWindowClosed = () => {
                                // Spinning is unlocked only after the big-win window closes. 0.3 s
                                // later the coin total is stored under local_coins and
                                // notification 1001 is sent.
                                isPlaying = false;
                                StartCoroutine(DelayAction(0.3f, () => {
                                    PlayerPrefs.SetInt("local_coins", coins);
                                    NotificationCenter.NotificationController.Instance.SendNotification(1001u);
                                }));
                            }
                        }
                    });
            }));
        }

        protected IEnumerator DelayAction(float delayTime, Action action) {
            yield return new WaitForSeconds(delayTime);
            action.Invoke();
        }
    }
}
