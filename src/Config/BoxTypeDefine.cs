/*
 * String constants naming box types: the map's bottom and top boxes and the starter spin reward
 * box.
 */
namespace Config
{
    public class BoxTypeDefine
    {
        /// <summary>map底部宝箱</summary>
        public const string MAP_BOTTOM_BOX = "MapBottomBox";

        /// <summary>map顶部宝箱</summary>
        public const string MAP_TOP_BOX = "MapTopBox";

        /// <summary>starter spin reward box</summary>
        public const string STARTER_SPIN_BOX = "Starter Reward";
    }
}
