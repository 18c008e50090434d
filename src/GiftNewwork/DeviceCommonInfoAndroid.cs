namespace GiftNewwork
{
    /// <summary>
    /// Device ids from the native OnCreate reply.
    /// </summary>
    public class DeviceCommonInfoAndroid
    {
        public string device_id;
        public string advertise_id;
    }
}
