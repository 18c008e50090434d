namespace Module.User
{
    /// <summary>
    /// ut equal to "m" makes GameManager.IsMoneyUser true.
    /// </summary>
    [System.Serializable]
    public class UserInfo
    {
        /// <summary>
        /// coins
        /// </summary>
        public int coins;

        /// <summary>
        /// user type
        /// </summary>
        public string ut;

        /// <summary>
        /// user id
        /// </summary>
        public string user_id;
    }
}
