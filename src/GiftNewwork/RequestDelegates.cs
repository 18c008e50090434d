namespace GiftNewwork
{
    /// <summary>
    /// Called on the main loop with the parsed answer of a Gift server request.
    /// </summary>
    public delegate void RequestSuccess<T>(T output);

    /// <summary>
    /// Called on the main loop when the Gift server cannot be reached or refuses the request.
    /// </summary>
    public delegate void RequestFail(NetworkError error);

    /// <summary>
    /// Receives network and ad events (event id, key, value).
    /// </summary>
    public delegate void LogNetworkEvent(string eventId, string key, string value);
}
