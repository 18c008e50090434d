namespace Config
{
    /// <summary>
    /// Keys for audio clips. The string values are what gets looked up, so changing a value changes
    /// which clip plays. SLOTS_STOP_PREFIX has an index appended to it. DAY_FINISHED's value is
    /// "stamp", not its own name.
    /// </summary>
    public class AudioConfig
    {
        /// <summary>
        /// common background music
        /// </summary>
        public const string BGM = "BGM";

        /// <summary>
        /// spin tick
        /// </summary>
        public const string SPIN_TICK_SOUND = "spin_tick_sound";

        /// <summary>
        /// slots_stop+i
        /// </summary>
        public const string SLOTS_STOP_PREFIX = "slots_stop";

        /// <summary>
        /// slots开始旋转
        /// </summary>
        public const string SLOTS_ROTATION = "slots_rotation";

        /// <summary>
        /// coin出现效果
        /// </summary>
        public const string COIN_APPEAR = "coin_appear";

        /// <summary>
        /// 各种按钮
        /// </summary>
        public const string GAME_BTN = "game_btn";

        /// <summary>
        /// 获取金币K信飞出去
        /// </summary>
        public const string GET_GOLD_FLY = "get_gold_fly";

        /// <summary>
        /// 获得一颗星时
        /// </summary>
        public const string SINGLE_STAR = "single_star";

        /// <summary>
        /// /获得多颗星时
        /// </summary>
        public const string MULTIPLE_STARS = "multiple_stars";

        /// <summary>
        /// 猫咪叫声
        /// </summary>
        public const string CAT = "cat";

        /// <summary>
        /// 每日Cell点亮时
        /// </summary>
        public const string DAY_FINISHED = "stamp";

        /// <summary>
        /// 大奖
        /// </summary>
        public const string BIG_WIN = "big_win";

        /// <summary>
        /// 获得两倍奖励
        /// </summary>
        public const string DOUBLE_REWARDS = "double_rewards";
    }
}
