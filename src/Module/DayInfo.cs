/*
 * Serializable record of one calendar day: its star target and progress, big reward config and
 * claim flag, status, cooldown and the games on its map.
 */
using System.Collections.Generic;
using NorsaRia.Scripts.Module.BonusChest;
using GiftUtils;
using UnityEngine;

namespace Module
{
    /// <summary>
    /// day information
    /// </summary>
    [System.Serializable]
    public class DayInfo
    {
        public int day;
        public string max_reward;
        public int star_count;
        public int collected_star;
        public BigRewardConfig big_reward_config;
        public bool big_reward_collected = false;
        /// <summary>
        /// GameManager's DayInfo setter saves a cooldown expiry string under this day's number only
        /// when status is exactly cooling_down.
        /// </summary>
        public string status;
        public long cool_down_remain_time;
        public List<GameInfo> game_map;
    }
}
