/*
 * Runs a map box entry that plays a rewarded-ad game. Active enables the button, shows the
 * available look and starts a shake that loops without end. End kills the shake and shows the
 * unavailable look. Play sends a play request built from the stored game info. A successful,
 * non-empty reply is parsed as a GameReward and passed to showReward. setGameInfo must run before
 * Play and RefreshUI, because both read _gameInfo.
 */
namespace Widget.Game {
    using System;
    using System.Collections;
    using DG.Tweening;
    using UnityEngine;

    public class AdEntry : BaseGame {
        public GameObject InAvailableObject;
        public GameObject AvailableObject;
        public GameObject Light;
        private Module.GameInfo _gameInfo;
        public Action<Module.Game.GameReward> action;
        private RotateStars RotateStars;
        #region  压缩动画
        Tweener _BoxAnim;
        #endregion

        public override void Play() {
            var playGameRequest = new Bridge.Data.PlayGameRequest {
                game_id = _gameInfo.game_id,
                game_level = _gameInfo.game_level
            };

            BaseCore.Singleton.MonoSingleton<NorsaRia.Scripts.Bridge.Gift3Bridge>.Instance.PlayGame(playGameRequest,
                onGameReward);
        }

        void onGameReward(GiftCore.PlatformResponse response) {
            // A failed reply or empty data is dropped without any feedback, and no star is added.
            if (response.meta.code != 0 || string.IsNullOrEmpty(response.data))
                return;
            var gameReward = LitJson.JsonMapper.ToObject<Module.Game.GameReward>(response.data);
            //show reward!;
            showReward(gameReward);
        }

        public override void Active() {
            _uiButton.enabled = true;
            AvailableObject.SetActive(true);
            InAvailableObject.SetActive(false);
            Light.SetActive(true);
            // SetLoops(-1) repeats the shake until End kills the stored tween.
            _BoxAnim = transform.DOShakeScale(duration: 2f, strength: 0.3f, vibrato: 5, randomness: 180f)
                .SetLoops(-1);
        }

        public override void End() {
            if (_BoxAnim != null) {
                _BoxAnim.Kill();
            }

            _uiButton.enabled = false;
            InAvailableObject.SetActive(true);
            AvailableObject.SetActive(false);
            Light.SetActive(false);
        }

        public override void setGameInfo(Module.GameInfo GameInfo) {
            _gameInfo = GameInfo;
        }

        public override Module.GameInfo getCurGameInfo() {
            return _gameInfo;
        }

        public override void RefreshUI() {
            // The star display is created from the Stars prefab only once and is reused. Every
            // refresh with collected_star above 0 shows a single star.
            if (_gameInfo.collected_star > 0) {
                if (null == RotateStars) {
                    GameObject newStars =
                        GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Stars"),gameObject.transform, false);
                    RotateStars = newStars.GetComponent<RotateStars>();
                }
                
                RotateStars.showSingleStar();
            }
        }

        /// <summary>
        /// The star and the analytics call happen as soon as the reward arrives, while action waits
        /// for the ad callback after a 0.8 s delay; the map adds the coins after its coin animation.
        /// </summary>
        private void showReward(Module.Game.GameReward curGameReward) {
            NorsaRia.Scripts.GameManager.getInstance().AddCollectedStar(1);
            BaseCore.Singleton.Singleton<NorsaRia.Scripts.Module.Analysis.TrackCenter>.Instance.OnPlayGame(_gameInfo.game_id,
                _gameInfo.game_level, 1);
            var ShowAdReq = new Bridge.Data.ShowAdRequest {
                reward_from = _gameInfo.game_level <= 1 ? "MapBottomBox" : "MapTopBox",
                reward_count = curGameReward.reward,
                is_big_win = true
            };

            StartCoroutine(DelayAction(0.8f, () => {
                NorsaRia.Scripts.CommonController.Instance.showReward(ShowAdReq, () => {
                    action(curGameReward);
                });
            }));
        }

        /// <summary>
        /// Stays null until RefreshUI has created the star display.
        /// </summary>
        public override RotateStars GetRotateStars() {
            return  RotateStars;
        }

        protected IEnumerator DelayAction(float delayTime, Action action) {
            yield return new WaitForSeconds(delayTime);
            action.Invoke();
        }
    }
}
