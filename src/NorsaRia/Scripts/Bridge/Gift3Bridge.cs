/*
 * Forwards game center, game, wallet, big reward, gift card, bonus chest and dialog requests from
 * Unity to native code: each public method hands a fixed method name, an optional request object
 * and an optional callback to the inherited _platformHelper.CallNative. Replies reach the caller
 * only through that Callback, so calls made with a null callback get no reply. A private path
 * instead loads a GameReward from local JSON, adjusts the reward for some games, and returns it
 * through wrapEditorCallback after a random delay.
 */
using System;
using BaseCore.Singleton;
using Bridge.Data;
using Config;
using NorsaRia.Scripts.Bridge;
using NorsaRia.Scripts.Module.BonusChest;
using GiftCore;
using Module.Game;
using Network;
using UIFrameWork;
using UnityEngine;

/// <summary>
/// this nameSpaces for g3 outside
/// </summary>
namespace NorsaRia.Scripts.Bridge
{
    /// <summary>
    /// bridge gift3 with native
    /// </summary>
    public class Gift3Bridge : BaseBridge<Gift3Bridge>
    {
        protected override string getBridgeName()
        {
            // Returns this bridge's fixed name through the base class's getBridgeName hook.
            return "com.pelderel.bridge.Gift3Bridge";
        }

        /// <summary>
        ///  刷新游戏中心状态
        /// </summary>
        /// <param name="callback"></param>
        public void RefreshGameCenter(Callback callback)
        {
            // A refresh has no request object, so null is sent; the native reply arrives through
            // callback.
            this._platformHelper.CallNative("refreshGameCenter", null, callback);
        }

        /// <summary>
        /// 玩游戏
        /// </summary>
        /// <param name="playGameRequest"></param>
        /// <param name="callback"></param>
        public void PlayGame(PlayGameRequest playGameRequest, Callback callback)
        {
            // 调用Native 方法
            this._platformHelper.CallNative("playGame", playGameRequest, callback);
        }

        /// <summary>
        /// Builds a GameReward from a local JSON file chosen by game_id instead of calling native
        /// code, then delivers it through wrapEditorCallback.
        /// </summary>
        private void PlayEditorGame(PlayGameRequest playGameRequest, Callback callback)
        {
            // Stays null when game_id matches none of the four ids, and null is then passed on to
            // wrapEditorCallback.
            GameReward reward = null;
            if (playGameRequest.game_id.Equals("LuckySpinStar"))
            {
                reward = GiftUtils.JsonUtils.LoadJsonFromFile<GameReward>(GiftUtils.JsonUtils.EndSpin);
                string prizesInfo = "0,20,50,100,200,400,0,20,50,100,200,400";
                string[] prizesInfos = prizesInfo.Split(',');
                // Random.Range with int bounds excludes the maximum, so the index runs 0 to 4 and
                // only 0, 20, 50, 100 or 200 can be drawn; index 3 gives 100.
                reward.reward = int.Parse(prizesInfos[UnityEngine.Random.Range(0, 5)]);
            }
            else if (playGameRequest.game_id.Equals("SlotsStar"))
            {
                reward = GiftUtils.JsonUtils.LoadJsonFromFile<GameReward>(GiftUtils.JsonUtils.EndSlot);
                string prizesInfo = "0,50,100,150,200,250,400";
                string[] prizesInfos = prizesInfo.Split(',');
                reward.reward = int.Parse(prizesInfos[UnityEngine.Random.Range(0, 6)]);
                reward.reward = 0;
            }
            else if (playGameRequest.game_id.Equals("QuickHitStar"))
            {
                // QuickHitStar and FreeChestStar keep the reward stored in their JSON file
                // unchanged.
                reward = GiftUtils.JsonUtils.LoadJsonFromFile<GameReward>(GiftUtils.JsonUtils.EndHit);
            }
            else if (playGameRequest.game_id.Equals("FreeChestStar"))
            {
                reward = GiftUtils.JsonUtils.LoadJsonFromFile<GameReward>(GiftUtils.JsonUtils.EndFreeChest);
            }

            wrapEditorCallback(callback, reward);
        }

        /// <summary>
        /// 刷新钱包状态
        /// </summary>
        /// <param name="callback"></param>
        public void RefreshWalletStatus(Callback callback)
        {
            this._platformHelper.CallNative("refreshWalletStatus", null, callback);
        }

        /// <summary>
        /// Coroutine that waits delayTime seconds of scaled game time through WaitForSeconds, then
        /// runs action once.
        /// </summary>
        System.Collections.IEnumerator delayAction(float delayTime, System.Action action)
        {
            yield return new WaitForSeconds(delayTime);
            action();
        }

        /// <summary>
        /// 领取大奖奖励
        /// </summary>
        /// <param name="callback"></param>
        public void getBigReward(Callback callback)
        {
            this._platformHelper.CallNative("getBigReward", null, callback);
        }

        /// <summary>
        /// 领取礼品卡
        /// </summary>
        /// <param name="claimCardRequest"></param>
        /// <param name="callback"></param>
        public void claimCard(ClaimCardRequest claimCardRequest, Callback callback)
        {
            this._platformHelper.CallNative("claimCard", claimCardRequest, callback);
        }

        /// <summary>
        /// 当前提现卡已提取 获取卡号信息
        /// </summary>
        /// <param name="getCodeRequest"></param>
        /// <param name="callback"></param>
        public void getCode(GetCodeRequest getCodeRequest, Callback callback)
        {
            this._platformHelper.CallNative("getCode", getCodeRequest, callback);
        }
        
        /// <summary>
        /// Sends an object to callback as a PlatformResponse whose data is that object serialized
        /// with JsonUtility, after a random delay.
        /// </summary>
        private void wrapEditorCallback(Callback callback, System.Object loadJsonFromFile)
        {
            // With no callback nothing is scheduled and the object is dropped.
            if (callback != null)
            {
                // Float Random.Range gives a delay between 0.3 and 2.0 seconds, for example 1.2;
                // the coroutine runs on this component, so its GameObject must stay active for the
                // callback to fire.
                StartCoroutine(delayAction(UnityEngine.Random.Range(0.3f, 2.0f),
                    () =>
                    {
                        PlatformResponse platformResponse = new PlatformResponse();
                        platformResponse.data = JsonUtility.ToJson(loadJsonFromFile);
                        platformResponse.meta = new Meta();
                        callback(platformResponse);
                    }));
            }
        }

        /// <summary>
        /// g3场景加载完成
        /// </summary>
        public void onG3SceneLoaded()
        {
            // Tells native code the scene has loaded; no callback is passed, so no reply is
            // handled.
            this._platformHelper.CallNative("onG3SceneLoaded", null, null);
        }

        /// <summary>
        /// 刷新宝箱数据 如果宝箱时钥匙宝箱 刷新钥匙宝箱
        /// </summary>
        /// <param name="bonusChestRequest"></param>
        public void _RefreshBonusChest(BonusChestRequest bonusChestRequest, Callback callback)
        {
            // The same BonusChestRequest type drives the refresh, unlock and do calls; only the
            // native method name differs.
            this._platformHelper.CallNative("refreshBonusChest", bonusChestRequest, callback);
        }

        /// <summary>
        /// 解锁宝箱
        /// </summary>
        /// <param name="bonusChestRequest"></param>
        public void _UnlockBonusChest(BonusChestRequest bonusChestRequest, Callback callback)
        {
            this._platformHelper.CallNative("unlockBonusChest", bonusChestRequest, callback);
        }

        /// <summary>
        /// 打宝箱
        /// </summary>
        /// <param name="bonusChestRequest"></param>
        public void _DoBonusChest(BonusChestRequest bonusChestRequest, Callback callback)
        {
            this._platformHelper.CallNative("doBonusChest", bonusChestRequest, callback);
        }

        ///<summary>
        /// 显示退出时冷却窗口
        /// </summary>
        public void _ShowCoolDownDialog()
        {
            this._platformHelper.CallNative("showCoolDownDialog", null, null);
        }

        /// <summary>
        /// 显示不同类型的弹窗
        /// </summary>
        /// <param name="request"></param>
        /// <param name="callback"></param>
        public void _ShowNativeDialog(ShowNativeDialogRequest request, Callback callback)
        {
            // request selects which native dialog to show; the result comes back through callback.
            this._platformHelper.CallNative("showNativeDialog", request, callback);
        }
    }
}
