// Stand-in for the Vungle SDK: init, load and play placements; each event comes on a later frame through the "VungleManager" object, as from the native SDK.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs
{
}

public class Vungle
{
    public static event Action onInitializeEvent;
    public static event Action<string, bool> adPlayableEvent;
    public static event Action<string> onAdStartedEvent;
    public static event Action<string, AdFinishedEventArgs> onAdFinishedEvent;

    internal static bool initialized;
    internal static readonly HashSet<string> placements = new HashSet<string>();
    /// <summary>Placements with a loaded ad.</summary>
    internal static readonly HashSet<string> playable = new HashSet<string>();

    public static void init(string appId, string[] placementIds)
    {
        Debug.Log("[Vungle] init " + appId + " " + string.Join(",", placementIds));
        if (string.IsNullOrEmpty(appId)) return;
        placements.Clear();
        placements.UnionWith(placementIds);
        playable.Clear();
        VungleManager.Send("OnInitialize", appId);
    }

    public static void loadAd(string placementId)
    {
        if (!initialized || !placements.Contains(placementId))
        {
            Debug.Log("[Vungle] loadAd " + placementId + ": not an initialized placement");
            return;
        }
        Debug.Log("[Vungle] loadAd " + placementId);
        VungleManager.Send("OnAdLoaded", placementId);
    }

    public static void playAd(string placementId)
    {
        if (!playable.Remove(placementId))
        {
            Debug.Log("[Vungle] playAd " + placementId + ": no ad loaded");
            return;
        }
        Debug.Log("[Vungle] playAd " + placementId);
        VungleManager.Send("OnAdStart", placementId);
    }

    internal static void RaiseInitialize()
    {
        initialized = true;
        if (onInitializeEvent != null) onInitializeEvent();
    }

    internal static void RaisePlayable(string placementId, bool isPlayable)
    {
        if (isPlayable) playable.Add(placementId);
        if (adPlayableEvent != null) adPlayableEvent(placementId, isPlayable);
    }

    internal static void RaiseStarted(string placementId)
    {
        if (onAdStartedEvent != null) onAdStartedEvent(placementId);
    }

    internal static void RaiseFinished(string placementId)
    {
        if (onAdFinishedEvent != null) onAdFinishedEvent(placementId, new AdFinishedEventArgs());
    }
}

/// <summary>
/// Receives the native side's messages (one frame later) and raises Vungle's events. A played ad
/// is finished on the frame after it starts, and its placement loads a new ad on the frame after
/// that (auto-cached placement).
/// </summary>
internal class VungleManager : MonoBehaviour
{
    const string ObjectName = "VungleManager";
    static VungleManager instance;

    internal static void Send(string method, string message)
    {
        if (instance == null)
        {
            var go = new GameObject(ObjectName);
            instance = go.AddComponent<VungleManager>();
            DontDestroyOnLoad(go);
        }
        EngineHost.UnitySendMessage(ObjectName, method, message);
    }

    void OnInitialize(string appId)
    {
        Vungle.RaiseInitialize();
    }

    void OnAdLoaded(string placementId)
    {
        if (Vungle.placements.Contains(placementId)) Vungle.RaisePlayable(placementId, true);
    }

    void OnAdStart(string placementId)
    {
        Vungle.RaisePlayable(placementId, false);
        Vungle.RaiseStarted(placementId);
        Send("OnAdEnd", placementId);
    }

    void OnAdEnd(string placementId)
    {
        Vungle.RaiseFinished(placementId);
        Vungle.loadAd(placementId);
    }
}
