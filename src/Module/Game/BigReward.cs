/*
 * Extends GameReward with one string field recording the big reward.
 */
namespace Module.Game
{
    public class BigReward : GameReward
    {
        /// <summary>
        /// 大奖记录
        /// </summary>
        public string big_reward;
    }
}
