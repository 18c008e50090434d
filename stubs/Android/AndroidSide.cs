// Stand-in for the app's Android (Java) side: the four bridge classes that the app calls through AndroidJavaObject, answering through UnitySendMessage.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Registers com.pelderel.bridge.GiftAccountBridge, Gift3Bridge, AppUnityBridge and
/// GiftNativeAdsBridge with the engine. Every call prints one line
/// "[Android] &lt;Class&gt;.&lt;method&gt; &lt;args&gt;". A request with a callback (one JSON argument holding
/// unique_id) is answered on the next frame with
/// UnitySendMessage(&lt;Class&gt;, "_PlatformCallback", {"req": &lt;request JSON string&gt;, "resp": {"meta": {...}, "data": &lt;JSON string&gt;}}).
/// </summary>
public static class AndroidSide
{
    const string Package = "com.pelderel.bridge.";

    static string dataFolder;
    static string deviceId;
    static string advertiseId;

    /// <summary>dataFolder holds the Gift3Bridge answers: &lt;method&gt;.json, playGame_&lt;game_id&gt;.json.</summary>
    public static void Install(string dataFolder)
    {
        AndroidSide.dataFolder = dataFolder;
        // Ids of this device: an Android id (16 hex digits) and an advertising id (a UUID).
        deviceId = Guid.NewGuid().ToString("N").Substring(0, 16);
        advertiseId = Guid.NewGuid().ToString();
        Register("GiftAccountBridge", GiftAccountBridge);
        Register("Gift3Bridge", Gift3Bridge);
        Register("AppUnityBridge", AppUnityBridge);
        Register("GiftNativeAdsBridge", GiftNativeAdsBridge);
    }

    static void Register(string shortName, Action<string, object[], JsonData, string> handler)
    {
        EngineHost.RegisterAndroidClass(Package + shortName, (method, args) =>
        {
            args = args ?? new object[0];
            var shown = new List<string>();
            foreach (object arg in args) shown.Add(arg == null ? "null" : arg.ToString());
            Debug.Log(("[Android] " + shortName + "." + method + " " + string.Join(" ", shown)).TrimEnd());
            string requestJson = args.Length == 1 ? args[0] as string : null;
            JsonData request = Request(requestJson);
            handler(method, args, request, request != null ? requestJson : null);
            return null;
        });
    }

    /// <summary>The parsed request when the only argument is JSON with a unique_id, else null.</summary>
    static JsonData Request(string json)
    {
        if (json == null || !json.TrimStart().StartsWith("{")) return null;
        try
        {
            JsonData data = JsonMapper.ToObject(json);
            return data.IsObject && data.ContainsKey("unique_id") && data["unique_id"] != null ? data : null;
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static void Answer(string shortName, string requestJson, int code, string data, string errorMessage)
    {
        var meta = new JsonData();
        meta["code"] = code;
        meta["error_message"] = errorMessage ?? "";
        var resp = new JsonData();
        resp["meta"] = meta;
        resp["data"] = data ?? "";
        var reqAndResp = new JsonData();
        reqAndResp["req"] = requestJson;
        reqAndResp["resp"] = resp;
        EngineHost.UnitySendMessage(shortName, "_PlatformCallback", reqAndResp.ToJson());
    }

    static void GiftAccountBridge(string method, object[] args, JsonData request, string requestJson)
    {
        switch (method)
        {
            case "OnCreate":
                if (request == null) return;
                var info = new JsonData();
                info["device_id"] = deviceId;
                info["advertise_id"] = advertiseId;
                Answer("GiftAccountBridge", requestJson, 0, info.ToJson(), null);
                break;
            case "LoginSucceed":
                // The Java side shows its loading ad after a login and reports when it is over.
                EngineHost.UnitySendMessage("GiftAccountBridge", "_OnLoadingAdsShowingCompleted", "");
                break;
        }
    }

    /// <summary>Every request with a callback is answered from the data folder; code 1 when no file.</summary>
    static void Gift3Bridge(string method, object[] args, JsonData request, string requestJson)
    {
        if (request == null) return;
        string name = method;
        if (method == "playGame")
        {
            name += "_" + (request.ContainsKey("game_id") && request["game_id"] != null ? request["game_id"].ToString() : "");
        }
        string path = Path.Combine(dataFolder ?? "", name + ".json");
        if (File.Exists(path))
        {
            Answer("Gift3Bridge", requestJson, 0, File.ReadAllText(path).Trim(), null);
        }
        else
        {
            Answer("Gift3Bridge", requestJson, 1, "", "no data for " + name);
        }
    }

    /// <summary>Events, rate-us, clipboard, shake, feedback and local reminders: the printed line only.</summary>
    static void AppUnityBridge(string method, object[] args, JsonData request, string requestJson)
    {
    }

    static void GiftNativeAdsBridge(string method, object[] args, JsonData request, string requestJson)
    {
        if (method == "showNativeAd")
        {
            // The native ad is closed on the next frame; the finish carries the show parameters.
            EngineHost.UnitySendMessage("GiftNativeAdsBridge", "OnNativeAdFinished", args.Length > 0 ? args[0] as string ?? "" : "");
        }
    }
}
