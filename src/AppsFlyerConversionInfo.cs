/// <summary>
/// Install attribution kept by AppsFlyerManager.
/// </summary>
public class AppsFlyerConversionInfo {
    public string UserCategory;
    public string AFChannel;
    public string MediaSource;
    public string CampaignID;
}
