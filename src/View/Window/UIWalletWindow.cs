/*
 * Shows the wallet window with two tables. Redeem lists the cards to claim, and only the first of
 * them can be claimed. My Wallet lists redeemed cards by status. Wallet data is cached on
 * GameManager. Start fetches it only when it is missing. onWalletStatusCallback stores new data,
 * marks both tables stale and rebuilds the one that is shown. Switching tabs rebuilds a table only
 * if it is stale. Claiming the active card deducts its price, sets the claim flags and flies the
 * card to the wallet icon. It then passes the claim reply to onWalletStatusCallback as new wallet
 * data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Bridge;
using GiftCore.General;
using Module.Wallet;
using View.Data;
using View.Holder;
using LitJson;
using UIFrameWork;
using UIFrameWork.Model;
using UnityEngine;

namespace View.Window {
    /// <summary>
    /// Ui wallet window.
    /// </summary>
    public class UIWalletWindow : UIWindowBase {
        public UIToggle bgToggle;
        public UITable redeemTable;
        public UITable walletTable;
        public UIScrollView ScrollView;
        TableType _tableType = TableType.Redeem;

        public UILabel redeemedCardLabel;

        //如果更新了钱包/提现队列才需要更新
        bool isRedeemTableInit;
        bool isWalletTableInit;

        public Transform WalletPosition;
        /// <summary>
        /// The first toggle-on event is swallowed, so the initial selection neither plays the
        /// button sound nor switches tables.
        /// </summary>
        bool toggleStartup = true;

        void Start() {
            if (GameManager.getInstance().WalletData == null) {
                Gift3Bridge.Instance.RefreshWalletStatus(onWalletStatusCallback);
            } else {
                refreshCurrentTable();
            }
        }

        private void onWalletStatusCallback(GiftCore.PlatformResponse platformResponse) {
            // Replies that arrive after the window is hidden are dropped. Error replies keep the
            // old data and tables.
            if (!isShown)
                return;
            if (platformResponse.meta.code != 0)
                return;
            isRedeemTableInit = false;
            isWalletTableInit = false;
            GameManager.getInstance().WalletData = JsonMapper.ToObject<WalletData>(platformResponse.data);
            refreshCurrentTable();
        }

        protected override void SetWindowId() {
            ID = WindowID.WindowID_Wallet;
        }

        public void onToggleChanged(UIToggle toggle) {
            if (toggle.value) {
                if (toggleStartup) {
                    toggleStartup = false;
                } else {
                    AudioController.Instance.SoundPlay("game_btn");
                    // The tab is identified by the GameObject name "Redeem"; any other toggle
                    // counts as My Wallet.
                    if ("Redeem".Equals(toggle.name)) {
                        _tableType = TableType.Redeem;
                        bgToggle.value = true;
                        redeemTable.gameObject.SetActive(true);
                        walletTable.gameObject.SetActive(false);
                        if (!isRedeemTableInit) {
                            refreshCurrentTable();
                        }
                    } else {
                        _tableType = TableType.MyWallet;
                        bgToggle.value = false;
                        walletTable.gameObject.SetActive(true);
                        redeemTable.gameObject.SetActive(false);
                        if (!isWalletTableInit) {
                            refreshCurrentTable();
                        }
                    }
                }
            }
        }

        private void refreshCurrentTable() {
            var walletData = GameManager.getInstance().WalletData;
            // With no data nothing is rebuilt and the init flags stay as they were, so a later tab
            // switch or status reply tries again.
            if (walletData == null || walletData.wallet == null)
                return;
            var walletInfo = walletData.wallet;
            // The count is shown only when it is above zero.
            if (walletInfo.redeemed_card_count > 0) {
                var title = string.Format("My Wallet({0})", walletInfo.redeemed_card_count);
                redeemedCardLabel.text = title;
            } else {
                redeemedCardLabel.text = "My Wallet";
            }

            // Only the first available currency is used, so available_currency_list must have at
            // least one entry.
            var currency = walletData.available_currency_list[0].currency;
            var currencyDesc = walletData.available_currency_list[0].desc;


            if (_tableType == TableType.Redeem) {
                redeemTable.gameObject.SetActive(true);
                walletTable.gameObject.SetActive(false);

                // Removes every old row before the table is rebuilt.
                while (redeemTable.transform.childCount > 0) {
                    NGUITools.Destroy(redeemTable.transform.GetChild(0).gameObject);
                }

                for (var i = 0; i < walletData.card_list.Count; i++) {
                    var cardItem = walletData.card_list[i];
                    // Only the first card uses the ActivedCard prefab with a claim handler. Every
                    // later card uses the InactivedCard prefab.
                    if (i == 0) {
                        var prefab = Resources.Load<GameObject>("Prefabs/ActivedCard");
                        var go = Instantiate(prefab, redeemTable.transform);
                        var activedCardHolder = go.GetComponent<ActivedCardHolder>();
                        activedCardHolder.CardItem = cardItem;
                        activedCardHolder.currency = currency;
                        activedCardHolder.currencyDesc = currencyDesc;
                        // The card type always comes from the first entry of
                        // available_card_type_list.
                        activedCardHolder.cardType = walletData.available_card_type_list[0].card_type;
                        // A claim with a non-zero code changes nothing. On success the card's
                        // price is deducted and HAS_CLAIM is set. A card whose worth is the string
                        // "0.1" also sets HAS_CLAIM_SECOND_CARD, which CloseWindow checks before
                        // it shows rate-us.
                        activedCardHolder.doWhenClaimed = (_claimResponse, _activedCardHolder) => {
                            if (_claimResponse.meta.code == 0) {
                                GameManager.getInstance().AddCoins((int) -cardItem.price);
                                PlayerPrefs.SetInt(Config.PlayerPrefsConstant.HAS_CLAIM, 1);
                                if ("0.1".Equals(cardItem.worth)) {
                                    PlayerPrefs.SetInt(Config.PlayerPrefsConstant.HAS_CLAIM_SECOND_CARD, 1);
                                }

                                // After the tween the claim reply goes to onWalletStatusCallback,
                                // so its data is parsed as WalletData and replaces the cache.
                                DoClaimedTween(_activedCardHolder, () => { onWalletStatusCallback(_claimResponse); });
                            }
                        };
                    } else {
                        var prefab = Resources.Load<GameObject>("Prefabs/InactivedCard");
                        var go = Instantiate(prefab, redeemTable.transform);
                        var inactivedCardHolder = go.GetComponent<InactivedCardHolder>();
                        inactivedCardHolder.CardItem = cardItem;
                        inactivedCardHolder.currencyDesc = currencyDesc;
                    }
                }

                // Lays out the new rows; isRedeemTableInit marks the table as current for the
                // cached data.
                redeemTable.Reposition();
                isRedeemTableInit = true;
            } else if (_tableType == TableType.MyWallet) {
                redeemTable.gameObject.SetActive(false);
                walletTable.gameObject.SetActive(true);

                while (walletTable.transform.childCount > 0) {
                    NGUITools.Destroy(walletTable.transform.GetChild(0).gameObject);
                }

                var redeemdCardList = walletInfo.redeemed_card_list;
                if (redeemdCardList != null) {
                    foreach (var redeemdCardInfo in redeemdCardList) {
                        // Each status maps to one prefab. A status matching none of the three
                        // checked here adds no row.
                        if ("ready_to_get_code".Equals(redeemdCardInfo.status)) {
                            var prefab = Resources.Load<GameObject>("Prefabs/ReadyCardItem");
                            var go = Instantiate(prefab, walletTable.transform);
                            var readyCardHolder = go.GetComponent<ReadyCardItem>();
                            readyCardHolder._RedeemedCard = redeemdCardInfo;
                            readyCardHolder.currencyDesc = currencyDesc;
                            // A ready card that changes rebuilds this table from the cached data
                            // without a new fetch.
                            readyCardHolder.doWhenCardChanged = () => {
                                isWalletTableInit = false;
                                refreshCurrentTable();
                            };
                        } else if ("cooling_down".Equals(redeemdCardInfo.status)) {
                            var prefab = Resources.Load<GameObject>("Prefabs/CoolDownCardItem");
                            var go = Instantiate(prefab, walletTable.transform);
                            var coolDownCardHolder = go.GetComponent<CoolDownCardHolder>();
                            coolDownCardHolder._RedeemedCard = redeemdCardInfo;
                            coolDownCardHolder.currencyDesc = currencyDesc;
                            // When a cooldown finishes, fresh wallet status is fetched, and the
                            // reply rebuilds the table through onWalletStatusCallback.
                            coolDownCardHolder.doWhenCountFinish = () => {
                                Gift3Bridge.Instance.RefreshWalletStatus(onWalletStatusCallback);
                            };
                        } else if ("complete".Equals(redeemdCardInfo.status)) {
                            // A completed card whose claim_code is "rejected" gets the rejected
                            // row. Every other completed card gets the complete row.
                            if ("rejected".Equals(redeemdCardInfo.claim_code)) {
                                var prefab = Resources.Load<GameObject>("Prefabs/RejectedCardItem");
                                var go = Instantiate(prefab, walletTable.transform);
                                var rejectedCardHolder = go.GetComponent<RejectedCardHolder>();
                                rejectedCardHolder._RedeemedCard = redeemdCardInfo;
                                rejectedCardHolder.currencyDesc = currencyDesc;
                            } else {
                                var prefab = Resources.Load<GameObject>("Prefabs/CompleteCardItem");
                                var go = Instantiate(prefab, walletTable.transform);
                                var completeCardHolder = go.GetComponent<CompleteCardHolder>();
                                completeCardHolder.currencyDesc = currencyDesc;
                                completeCardHolder._RedeemedCard = redeemdCardInfo;
                            }
                        }
                    }

                    walletTable.Reposition();
                }

                // Set even when redeemed_card_list is null, so an empty wallet is not rebuilt
                // again until new data arrives.
                isWalletTableInit = true;
            }
        }

        /// <summary>
        /// Animates a claimed card into the wallet icon. The card first moves up-left by 5 units
        /// over 0.2 s and its claim button is hidden at once. It then flies to WalletPosition over
        /// 0.5 s while it rotates to -180 degrees and shrinks to 0.1. Its position, rotation and
        /// scale are saved first so that they can be restored at the end.
        /// </summary>
        private void DoClaimedTween(ActivedCardHolder activedCardHolder, Action doWhenTweenFinish) {
            var cardTransform = activedCardHolder.transform;
            var cardTransformLocalPosition = cardTransform.localPosition;
            var cardTransformLocalRotation = cardTransform.localRotation;
            var cardTransformLocalScale = cardTransform.localScale;

            var path1 = cardTransform.DOLocalMove(
                new Vector3(cardTransformLocalPosition.x - 5f, cardTransformLocalPosition.y + 5f),
                0.2f);
            // The waypoints are world positions taken when this method is called, so a later move
            // of WalletPosition does not change the path.
            var path2 = cardTransform.DOPath(new[] {cardTransform.position, WalletPosition.position}, 0.5f,
                PathType.CatmullRom, PathMode.Full3D);
            var path3 = cardTransform.DOLocalRotate(new Vector3(0, 0, -180), 0.5f);
            var path4 = cardTransform.DOScale(new Vector3(0.1f, 0.1f), 0.5f);
            var pathSequence = DOTween.Sequence();
            // Insert at time 0 runs the rotation and the scaling alongside the 0.5 s path.
            pathSequence.Append(path2).Insert(0, path3).Insert(0, path4);

            var tweenSequence = DOTween.Sequence();

            tweenSequence
                .Append(path1)
                .AppendInterval(0.005f)
                .Append(activedCardHolder.claimButton.transform.DOScale(0, 0))
                .Append(pathSequence)
                .AppendCallback(() => {
                    // The card's original transform is restored before doWhenTweenFinish runs, so
                    // the card looks unchanged until the callback rebuilds the table.
                    cardTransform.localPosition = cardTransformLocalPosition;
                    cardTransform.localRotation = cardTransformLocalRotation;
                    cardTransform.localScale = cardTransformLocalScale;
                    // The wallet icon pops back in four steps of delay / 4 = 0.125 s each: 0 to 1,
                    // then 1.2, then 0.9, then 1.
                    var delay = 0.5f;
                    if (doWhenTweenFinish != null)
                        doWhenTweenFinish();
                    var scaleStep = DOTween.Sequence()
                        .Append(WalletPosition.DOScale(new Vector3(0, 0), 0))
                        .Append(WalletPosition.DOScale(new Vector3(1, 1), delay / 4f))
                        .Append(WalletPosition.DOScale(new Vector3(1.2f, 1.2f), delay / 4f))
                        .Append(WalletPosition.DOScale(new Vector3(0.9f, 0.9f), delay / 4f))
                        .Append(WalletPosition.DOScale(new Vector3(1f, 1f), delay / 4f));
                });
        }

        public override void InitWindowOnAwake() {
            InitWindowCoreData();
        }

        protected override void InitWindowCoreData() {
            base.InitWindowCoreData();
            windowData.showMode = UIWindowShowMode.DoNothing;
            windowData.navigationMode = UIWindowNavigationMode.NormalNavigation;
        }

        /// <summary>
        /// Pops navigation and destroys the window at once. The rate-us prompt is then shown at
        /// most once. It needs the remote switch to be on, HAS_RATE_US not yet set and the
        /// second-card claim flag set.
        /// </summary>
        public void CloseWindow() {
            UICenterMasterManager.Instance.PopNavigationWindow(null);
            NGUITools.DestroyImmediate(this.gameObject);
            if (GameManager.getInstance().RemoteConfig.switchers_config.need_show_rate_us &&
                PlayerPrefs.GetInt(Config.PlayerPrefsConstant.HAS_RATE_US) != 1 &&
                PlayerPrefs.GetInt(Config.PlayerPrefsConstant.HAS_CLAIM_SECOND_CARD) == 1) {
                AppUnityBridge.Instance._ShowRateUs();
                PlayerPrefs.SetInt(Config.PlayerPrefsConstant.HAS_RATE_US, 1);
            }
        }

        public override void ShowWindow(BaseWindowContextData contextData = null) {
            base.ShowWindow(contextData);
            // For the Claim guide step the list scrolls down 15 times and back up 15 times, 0.1 s
            // apart, before the guide window opens.
            if (UIGuideWindow.CheckNeedShowGuide(UIGuideWindow.GuideStep.Claim)) {
                StartCoroutine(RepeatAction(0.1f, 15, () => { ScrollView.Scroll(-1f); }, () => {
                    StartCoroutine(RepeatAction(0.1f, 15, () => { ScrollView.Scroll(1); }, () => {
                        UICenterMasterManager.Instance.ShowWindow(WindowID.WindowID_Guide,
                            new ShowWindowData {
                                contextData = new DataGuideStep {GuideStep = UIGuideWindow.GuideStep.Claim}
                            });
                    }));
                }));
            }
        }

        /// <summary>
        /// Each step decrements count, calls callback1, waits dTime, then starts a new coroutine
        /// with the lower count. Once count is 0, callback2 runs once. With count 15, callback1
        /// runs 15 times and callback2 runs after the fifteenth wait.
        /// </summary>
        IEnumerator RepeatAction(float dTime, int count, Action callback1, Action callback2) {
            if (count-- > 0) {
                callback1();
                yield return new WaitForSeconds(dTime);
                StartCoroutine(RepeatAction(dTime, count, callback1, callback2));
            } else
                callback2();
        }

        private void onRedeemCardClaimed() {
            // Marks the My Wallet table stale and rebuilds from the cached data without fetching.
            isWalletTableInit = false;
            refreshCurrentTable();
        }

        private void onCoolDownCardEnd() {
            // Fetches wallet status again; the reply is handled by onWalletStatusCallback.
            Gift3Bridge.Instance.RefreshWalletStatus(onWalletStatusCallback);
        }

        private enum TableType {
            Redeem,
            MyWallet
        }
    }
}
