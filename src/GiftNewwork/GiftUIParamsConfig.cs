namespace GiftNewwork
{
    /// <summary>
    /// Only passed on to the native side.
    /// </summary>
    public class GiftUIParamsConfig
    {
    }
}
