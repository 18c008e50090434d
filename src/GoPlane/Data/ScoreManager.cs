/*
 * Holds the current run's score, which other code increments directly. On game recreate, the score
 * is added to the stored coin balance and reset, so points turn into coins only when a new game is
 * set up.
 */
using NotificationCenter;
using BaseCore.Singleton;
using GoPlane.Constant;

namespace GoPlane.Data
{
    public class ScoreManager : MonoSingleton<ScoreManager>
    {
        public int score = 0;

        void OnEnable()
        {
			Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_STOP, OnGameStop);
			Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_RECREATE, OnGameRecreate);
        }

        void OnDisable()
        {
			Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_STOP, OnGameStop);
			Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_RECREATE, OnGameRecreate);
        }
        
		private void OnGameStop(Notification notification)
		{
		}

		private void OnGameRecreate(Notification notification)
		{
			// The order matters. For example, a score of 120 with 500 coins gives 620 coins, and
			// the score then becomes 0.
			MoneyManager.Instance.coins += score;
			score = 0;
		}
    }
}
