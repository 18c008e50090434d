/*
 * Holds the shared in-memory game state (current user, wallet data and current day) behind a
 * lazily created instance from getInstance. Getters read through to the stored objects, so
 * replacing UserInfo or DayInfo changes what Coins, CollectedStar and MaxStarCount report. Changes
 * are announced through onCurCoinsChanged and onDailyBonusStarsChanged, but only by some members.
 * Assigning WalletData or DayInfo also writes cooldown expiry strings into PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using BaseCore.Singleton;
using GiftUtils;
using Module;
using Module.User;
using Module.Wallet;
using UnityEngine;

namespace NorsaRia.Scripts
{
    public class GameManager
    {
        private static GameManager instance;

        /// <summary>
        /// 奖励星星的数量有变化时回调
        /// </summary>
        public Action<int> onDailyBonusStarsChanged;
        /// <summary>
        /// Raised by AddCoins with a nonzero delta and by the WalletData and UserInfo setters, but
        /// not by the Coins setter.
        /// </summary>
        public Action onCurCoinsChanged;
        private string userType;

        /// <summary>
        /// 领取大奖的星星数
        /// </summary>
        private int _dailyBonusStars;

        /// <summary>
        /// Null until WalletData is assigned, and LevelExp returns 0 until then.
        /// </summary>
        private WalletData _walletData;
        /// <summary>
        /// Both start as empty objects, so getters return default values before real data is set.
        /// </summary>
        private UserInfo _userInfo = new UserInfo();
        private DayInfo _curDayInfo = new DayInfo();

        /// <summary>
        /// 下一个等级的经验值
        /// </summary>
        public int LevelExp
        {
            get
            {
                if (_walletData == null)
                {
                    return 0;
                }

                List<CardItem> card_list = _walletData.card_list;
                if (card_list == null || card_list.Count <= 0)
                {
                    return 0;
                }

                // The goal is the first card's price converted by NumberUtils.float2Int; later
                // cards are not read.
                int rewareGoal = NumberUtils.float2Int(card_list[0].price);
                return rewareGoal;
            } 
        }

        public int DailyBonusStars
        {
            get
            {
                return _dailyBonusStars;
            }
            // Notifies listeners on every assignment, even when the value is unchanged.
            set
            {
                _dailyBonusStars = value;
                if (onDailyBonusStarsChanged != null)
                {
                    onDailyBonusStarsChanged(_dailyBonusStars);
                }
            }
        }

        public BigRewardConfig BigRewardConfig
        {
            get { return _curDayInfo.big_reward_config; }
        }

        /// <summary>
        /// 用户收集的星星
        /// </summary>
        public int CollectedStar
        {
            get { return _curDayInfo.collected_star; }
        }

        /// <summary>
        /// 增加当前进度已经收集的星星
        /// </summary>
        public void AddCollectedStar(int delta)
        {
            // Changes only the day's collected_star and raises no event; _dailyBonusStars is a
            // separate counter.
            _curDayInfo.collected_star += delta;
        }

        /// <summary>
        /// 总共需要收集的星星数量
        /// </summary>
        public int MaxStarCount
        {
            get { return _curDayInfo.star_count; }
        }

        /// <summary>
        /// 远程配置
        /// </summary>
        public RemoteConfig RemoteConfig { get; set; }

        /// <summary>
        /// 当前金币数
        /// </summary>
        public int Coins
        {
            get { return _userInfo.coins; }
            set
            {
                // Writes straight to the user object without raising onCurCoinsChanged, unlike
                // AddCoins.
                _userInfo.coins = value;
            }
        }

        /// <summary>
        /// 是否是付费用户
        /// </summary>
        public bool IsMoneyUser
        {
            // True only when ut is exactly "m"; a null or any other ut gives false.
            get { return "m".Equals(_userInfo.ut); }
        }

        /// <summary>
        /// 增加当前金币数
        /// </summary>
        /// <param name="delta"></param>
        public void AddCoins(int delta)
        {
            // A zero delta returns early, so listeners are not notified.
            if (delta == 0)
            {
                return;
            }

            _userInfo.coins += delta;
            if (onCurCoinsChanged != null)
            {
                onCurCoinsChanged();
            }
        }

        /// <summary>
        /// 钱包相关数据封装类
        /// </summary>
        public WalletData WalletData
        {
            get => _walletData;
            set
            {
                // value must not be null, because its wallet field is read right away.
                _walletData = value;
                WalletInfo w = _walletData.wallet;
                if (w != null
                    && w.redeemed_card_list != null)
                {
                    foreach(RedeemedCard rc in w.redeemed_card_list)
                    {
                        // For each redeemed card that is cooling down, stores under its
                        // card_timestamp key a string built from GetTimeStamp(false) and
                        // cool_down_remain_time; rc.status must be non-null for this Equals call.
                        if (rc.status.Equals("cooling_down"))
                        {
                            PlayerPrefs.SetString(rc.card_timestamp.ToString(),
                                TimeUtils.GetTimeStamp(false) + rc.cool_down_remain_time + "");
                        }
                    }
                }

                // Fires even though Coins is unchanged here, because this setter never touches
                // _userInfo.
                if (onCurCoinsChanged != null)
                {
                    onCurCoinsChanged();
                }
            }
        }

        /// <summary>
        /// 增加奖励的星星数
        /// </summary>
        public void AddDailyBonusStars(int delta)
        {
            // Adds delta to the current count and notifies with the new total; for example, 3 plus
            // 2 notifies with 5.
            _dailyBonusStars += delta;
            if (onDailyBonusStarsChanged != null)
            {
                onDailyBonusStarsChanged(_dailyBonusStars);
            }
        }

        /// <summary>
        /// 清除收集的星星数， -- 领取每日奖励后重置进度
        /// </summary>
        public void clearCollectedStard()
        {
            // Resets both the day's collected_star and _dailyBonusStars, then notifies once with
            // 0.
            _curDayInfo.collected_star = 0;
            _dailyBonusStars = 0;
            if (onDailyBonusStarsChanged != null)
            {
                onDailyBonusStarsChanged(_dailyBonusStars);
            }
        }

        /// <summary>
        /// 用户id
        /// </summary>
        public string UserId
        {
            get => _userInfo.user_id;
        }

        public UserInfo UserInfo
        {
            set
            {
                // Replaces the user object, so Coins, UserId and IsMoneyUser read the new one;
                // this property has no getter.
                _userInfo = value;
                if (onCurCoinsChanged != null)
                {
                    onCurCoinsChanged();
                }
            }
        }

        public DayInfo DayInfo
        {
            get { return _curDayInfo; }
            set
            {
                _curDayInfo = value;
                // Calling Equals on the constant tolerates a null status; only the exact
                // cooling_down status saves an expiry string keyed by the day number.
                if ("cooling_down".Equals(_curDayInfo.status))
                {
                    PlayerPrefs.SetString(_curDayInfo.day + "",
                            TimeUtils.GetTimeStamp(false) + _curDayInfo.cool_down_remain_time + "");
                }
            }
        }

        public static GameManager getInstance()
        {
            if (instance == null)
            {
                instance = new GameManager();
            }

            return instance;
        }
    }
}
