using GoPlane.Constant;

namespace NotificationCenter
{
    /// <summary>
    /// Second names for GoPlane's NotifyID values: a sender using one name reaches a listener using
    /// the other.
    /// </summary>
    public class GameNotification
    {
        public const uint GameStart = NotifyID.GAME_START;
        // A crash ends the game.
        public const uint GameRestart = NotifyID.GAME_STOP;
        public const uint CoinsChanged = NotifyID.COINS_CHANGED;
        public const uint SkinUnlocked = NotifyID.NEW_SKIN_CHECKED;
        public const uint CoinsNotEnoughForPurchaseSkin = NotifyID.SHOW_GET_COINS_WINDOW;
        public const uint OnGetFreeCoinsClick = NotifyID.SHOW_FREE_COINS_WINDOW;
        public const uint IapItemPurchasedSuccess = NotifyID.PURCHASE_SUCCESS;
    }
}
