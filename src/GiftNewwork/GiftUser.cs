namespace GiftNewwork
{
    /// <summary>
    /// The logged-in user. Sent to the native side as JSON and read back as Module.User.UserInfo,
    /// so the field names are the same.
    /// </summary>
    public class GiftUser
    {
        public string user_id;
        /// <summary>
        /// user type: "m" for a money user, "g" for a good user
        /// </summary>
        public string ut;
        /// <summary>
        /// 1 when this login created the user
        /// </summary>
        public int first_signup_user;
        public int coins;
    }
}
