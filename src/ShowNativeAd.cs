/// <summary>
/// Asks the native side to show a native ad (GiftNativeAdsBridge.ShowNativeAd).
/// </summary>
public delegate void ShowNativeAd(GiftAdDisplayInfo adDisplay, string from, int reward);
