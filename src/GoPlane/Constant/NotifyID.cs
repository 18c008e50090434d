/*
 * Holds integer notification IDs that NotificationController senders and listeners share. Game
 * lifecycle events use the 100s; skins, coins, windows and purchases use the 200s.
 */
namespace GoPlane.Constant {
    public class NotifyID
    {

        public const int GAME_START = 100;  // 游戏开始
        public const int GAME_STOP = 101;  // 游戏结束
        public const int GAME_RECREATE = 102;  // 游戏重新开始
        public const int NEW_SKIN_CHECKED = 200;  // 有新皮肤被选中了
        public const int COINS_CHANGED = 201;  // 金币变化了
        public const int SHOW_GET_COINS_WINDOW = 202;  // 显示获得金币窗口
        public const int SHOW_FREE_COINS_WINDOW = 203;  // 显示免费领金币窗口
        public const int PURCHASE_SUCCESS = 204;  // 购买成功
    }

}
