/*
 * Holds three dialog type strings as static fields: rate us, cooldown and
 * dialog_type_nagetive_native_ad.
 */
namespace NorsaRia.Scripts.Module.NativeDialog
{
    public class NativeAdContant
    {
        public static string dialog_type_rate_us = "dialog_type_rate_us";
        public static string dialog_type_cooldown = "dialog_type_cooldown";
        public static string dialog_type_nagetive_native_ad = "dialog_type_nagetive_native_ad";
    }
}
