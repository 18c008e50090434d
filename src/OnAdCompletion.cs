/// <summary>
/// Called by GiftAdsShowManager when an ad is over, or at once when none is shown.
/// </summary>
public delegate void OnAdCompletion();
