using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using NorsaRia.Scripts;
using NorsaRia.Scripts.Module;
using Module.User;
using Module.Wallet;

namespace Module
{
    /// <summary>
    /// Holds the calendar as a list of DayInfo parsed from host JSON.
    /// </summary>
    [System.Serializable]
    public class GameCenterData
    {
        /// <summary>
        /// game center data
        /// </summary>
        public List<DayInfo> game_calendar;
    }

    /// <summary>
    /// reward_list is a single string here, whereas BigRewardConfig holds a list.
    /// </summary>
    [System.Serializable]
    public class GameConfig
    {
        /// <summary>
        /// reward list
        /// </summary>
        public string reward_list;

        /// <summary>
        /// game_duration_time
        /// </summary>
        public long game_duration_time;

        /// <summary>
        /// fantasy games coin count 
        /// </summary>
        public int coin_count_for_one_hit;
    }

    /// <summary>
    /// Base of NextGameInfo, so any field added here also appears in next_game.
    /// </summary>
    [System.Serializable]
    public class GameInfo
    {
        /// <summary>
        /// game uid
        /// </summary>
        public string game_id;

        /// <summary>
        /// game level
        /// </summary>
        public int game_level;

        /// <summary>
        /// collect star
        /// </summary>
        public int star_count;

        /// <summary>
        /// game config
        /// </summary>
        public GameConfig game_config;

        /// <summary>
        /// game item
        /// </summary>
        public GameItem game_item;

        /// <summary>
        /// playing
        /// </summary>
        public bool is_playing;

        /// <summary>
        /// 收集的星星数
        /// </summary>
        public int collected_star;
    }
    
    /// <summary>
    /// is_locked and can_watch_video are ints used as 0/1 flags, not bools, matching the host JSON.
    /// </summary>
    [System.Serializable]
    public class GameItem
    {
        /// <summary>
        /// cool down
        /// </summary>
        public long cool_down_remain_time;

        /// <summary>
        /// 这个游戏玩了就可以开启大奖了
        /// </summary>
        public int next_bonus_reward;
        
        /// <summary>
        /// 是否上锁 0未上锁 1 已上锁
        /// </summary>
        public int is_locked;

        /// <summary>
        /// 游戏总共玩的次数
        /// </summary>
        public int total_play_times;

        /// <summary>
        /// 是否可观看视频 0 - 不必看了
        /// </summary>
        public int can_watch_video;
    }
}
