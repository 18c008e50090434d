namespace GiftNewwork
{
    /// <summary>
    /// User of the last successful login; null before it.
    /// </summary>
    public class GiftUserInfoCache
    {
        public GiftUser CurrentUser;
    }
}
