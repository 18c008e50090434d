/*
 * Holds the device ids in a static field that every caller shares, so one setDeviceCommonInfo call
 * changes what later DeviceId and AdvertiseId calls return.
 */
namespace GiftNewwork
{
    /// <summary>
    /// Keeps the device ids the native side gave; empty until setDeviceCommonInfo.
    /// </summary>
    public class DeviceCommonInfoFetcher
    {
        private static DeviceCommonInfoAndroid deviceCommonInfo = new DeviceCommonInfoAndroid();

        public static void setDeviceCommonInfo(DeviceCommonInfoAndroid info)
        {
            // A null argument is ignored and leaves the ids set by any earlier call in place.
            if (info != null)
            {
                deviceCommonInfo = info;
            }
        }

        public static string DeviceId()
        {
            // A reply that lacks an id still yields an empty string here.
            return deviceCommonInfo.device_id ?? string.Empty;
        }

        public static string AdvertiseId()
        {
            return deviceCommonInfo.advertise_id ?? string.Empty;
        }

        public static string Platform()
        {
            return "android";
        }
    }
}
