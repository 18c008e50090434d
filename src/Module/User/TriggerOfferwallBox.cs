/*
 * Offerwall trigger settings holding a game day and a defaulted action string.
 */
namespace Module.User
{
    [System.Serializable]
    public class TriggerOfferwallBox
    {
        public int game_day;
        public string offerwall_action = "Fyber";
    }
}
