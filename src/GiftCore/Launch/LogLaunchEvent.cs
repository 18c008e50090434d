namespace GiftCore.Launch
{
    /// <summary>
    /// Receives the launch events of Gift3LaunchEventHelper (event id, key, value).
    /// </summary>
    public delegate void LogLaunchEvent(string eventId, string key, string value);
}
