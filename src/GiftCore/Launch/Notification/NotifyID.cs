/*
 * Notification ids, cast to uint wherever they are sent or listened for.
 */
namespace GiftCore.Launch.Notification
{
    public class NotifyID
    {
    	public const int OnLoadingAdsShowingCompleted = 1000;
    	public const int OnFinishStartSpin = 1001;
    	public const int OnTryLoginAgain = 1002;	
    }
}
