/// <summary>
/// Called by AppsFlyerManager when the attribution status changed.
/// </summary>
public delegate void UserChannelDidConfirmed();
