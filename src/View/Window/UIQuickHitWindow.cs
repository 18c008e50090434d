/*
 * Runs one level of the quick-hit cat game. The start button slides the title, back button, start
 * button and star bar out of view, then swaps the idle cat for the tapping cat and hands it the
 * game info. When the tapping cat reports a result through OnHitReward, the layout is put back to
 * the positions captured in initView. The reward is then shown, or, if the response failed or was
 * empty, the star added on start is taken back.
 */
using DG.Tweening;
using GiftCore;
using LitJson;
using Module.Game;
using UIFrameWork;
using UnityEngine;
using View.Holder;
using Widget.Game;

namespace View.Window
{
    public class UIQuickHitWindow : UIBaseGameWindow {
        private GameObject IdelCatHolder;
        private TapCatHolder TapCatHolder;

        /// <summary>
        /// Resting positions captured in initView, before any tween has moved these objects.
        /// </summary>
        private Vector3 TitleBarOrginalPostion;
        private Vector3 BackButtonOrginalPostion;
        private Vector3 _startBtnOrginalPotion;
        private Vector3 _starOrginalPosition;

        private GameObject StartButton;
        private Widget.RotateStars RotateStars;
        private GameObject StarBar;

        public void onQuickHitReward(PlatformResponse platformResponse) {
            TapCatHolder.gameObject.SetActive(false);
            IdelCatHolder.SetActive(true);
            //重置点赞位置
            CommonBars.TitleBar.transform.localPosition = TitleBarOrginalPostion;
            CommonBars.BackButton.transform.localPosition = BackButtonOrginalPostion;
            // The title bar and back button jump back at once, while the start button and star bar
            // tween back together over 1 second. This runs on both success and failure.
            var dotween = DOTween.Sequence().Append(StartButton.transform.DOLocalMoveY(_startBtnOrginalPotion.y, 1f)).Insert(0,
                StarBar.transform.DOLocalMoveY(_starOrginalPosition.y, 1f));

            // On an error code or empty data, the star is taken back and isPlaying clears so the
            // start button works again.
            if (platformResponse.meta.code != 0 || string.IsNullOrEmpty(platformResponse.data)) {
                RotateStars.Subtract();
                isPlaying = false;
                return;
            }

            curGameReward = JsonMapper.ToObject<GameReward>(platformResponse.data);
            showReward("Quick Hit");
        }

        public override void initView(Module.GameInfo gameInfo) {
            base.initView(gameInfo);
            _GameInfo = gameInfo;
            TapCatHolder.gameObject.SetActive(false);
            IdelCatHolder.SetActive(true);
            TapCatHolder.OnHitReward = onQuickHitReward;
            TitleBarOrginalPostion = CommonBars.TitleBar.transform.localPosition;
            BackButtonOrginalPostion = CommonBars.BackButton.transform.localPosition;
            _starOrginalPosition = StarBar.transform.localPosition;
            _startBtnOrginalPotion = StartButton.transform.localPosition;

            RotateStars.initFixedStars(_GameInfo.collected_star);
            // Guarded by isPlaying, so a second click during a round does nothing. The star is
            // added before any result arrives.
            UIEventListener.Get(StartButton).onClick = delegate(GameObject o) {
                if (isPlaying) {
                    return;
                }
                isPlaying = true;
                RotateStars.Add();
                // All four moves start together and last 1 second. The title goes up 220 and the
                // back button down 220 from their resting positions, while the start button and
                // star bar go down 600 from where they are now. The callback runs after all four
                // end.
                DOTween.Sequence().Append(CommonBars.TitleBar.transform.DOLocalMoveY(TitleBarOrginalPostion.y + 220, 1f))
                    .Insert(0, CommonBars.BackButton.transform.DOLocalMoveY(BackButtonOrginalPostion.y - 220, 1f))
                    .Insert(0, StartButton.transform.DOLocalMoveY(StartButton.transform.localPosition.y - 600, 1f))
                    .Insert(0, StarBar.transform.DOLocalMoveY(StarBar.transform.localPosition.y - 600, 1f))
                    .AppendCallback(delegate {
                        IdelCatHolder.SetActive(false);
                        //准备获取数据
                        TapCatHolder.GameInfo = _GameInfo;
                        TapCatHolder.gameObject.SetActive(true);
                    });
            };
        }

        protected override void LoadUiByLevel(int gameInfoGameLevel) {
            var prefabAsset = Resources.Load<GameObject>("Prefabs/QuickHitLevel" + gameInfoGameLevel);
            Instantiate(prefabAsset, gameObject.transform);
            var go = GameUIUtils.CollectAllGameObjects(gameObject);
            StartButton = go["StartBtn"];
            // The same StarBar object serves both as the RotateStars widget and as the StarBar
            // moved by the tweens.
            RotateStars = go["StarBar"].GetComponent<Widget.RotateStars>();
            IdelCatHolder = go["IdelCat"];
            StarBar = go["StarBar"];
            TapCatHolder = go["TapCat"].GetComponent<TapCatHolder>();
        }

        public override void InitWindowOnAwake() {
            InitWindowCoreData();
        }

        protected override void SetWindowId() {
            ID = WindowID.WindowID_Game_QuickHit;
        }

        protected override void InitWindowCoreData() {
            base.InitWindowCoreData();
            preWindowID = WindowID.WindowID_Map;
            windowData.showMode = UIWindowShowMode.HideOtherWindow;
            windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }
    }
}
