namespace GiftNewwork
{
    /// <summary>
    /// Body of the login request: device ids and the install attribution.
    /// </summary>
    public class LoginAPInput
    {
        public string app_name;
        public string device_id;
        public string advertise_id;
        public string platform;
        public string af_status;
        public string af_channel;
        public string media_source;
        public string campaign_id;
    }
}
