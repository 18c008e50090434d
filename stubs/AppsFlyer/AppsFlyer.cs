// Stand-in for the AppsFlyer SDK: sends the conversion data (APPSFLYER_CONVERSION, default organic) to the named callback object.
using System;
using UnityEngine;

public class AppsFlyer
{
    public static void init(string devKey)
    {
        Debug.Log("[AppsFlyer] init " + devKey);
    }

    /// <summary>
    /// The conversion JSON reaches callbackObject's onConversionDataSuccess on the next frame, as
    /// the native SDK answers through UnitySendMessage.
    /// </summary>
    public static void loadConversionData(string callbackObject)
    {
        string conversion = Environment.GetEnvironmentVariable("APPSFLYER_CONVERSION");
        if (string.IsNullOrEmpty(conversion))
        {
            conversion = "{\"af_status\":\"Organic\"}";
        }
        Debug.Log("[AppsFlyer] loadConversionData " + callbackObject + " " + conversion);
        EngineHost.UnitySendMessage(callbackObject, "onConversionDataSuccess", conversion);
    }
}
