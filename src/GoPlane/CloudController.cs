/*
 * Passes energy skill start and stop on to every listed CloudComponent. It receives those calls as
 * SendMessage messages, sent by EnergySkillAnimation to the object named "CloudControl". On game
 * recreate, it destroys each cloud's child objects, then lets the component reset itself through
 * OnGameRecreate.
 */
using UnityEngine;
using NotificationCenter;
using BaseCore.Singleton;
using GoPlane.Constant;

namespace GoPlane {
	public class CloudController : MonoBehaviour
	{
		public CloudComponent[] CloudComponents;

        private void EnergySkillStart()
        {
            foreach (CloudComponent cloud in CloudComponents) {
                cloud.EnergySkillStart();
            }
        }

        private void EnergySkillStop()
        {
            foreach (CloudComponent cloud in CloudComponents)
            {
                cloud.EnergySkillStop();
            }
        }

        void OnEnable()
        {
            Singleton<NotificationController>.Instance.AddNotificationListener(NotifyID.GAME_RECREATE, OnGameRecreate);
        }

        void OnDisable()
        {
            Singleton<NotificationController>.Instance.RemoveEventListener(NotifyID.GAME_RECREATE, OnGameRecreate);
        }

        private void OnGameRecreate(Notification notification)
        {
            foreach (CloudComponent cloud in CloudComponents)
            {
                GameObject cloudObj = cloud.gameObject;
                // Destroy takes effect at frame end, so the child count and indices stay valid
                // while this loop runs.
                for (int i = 0, imax = cloudObj.transform.childCount; i < imax; ++i)
                {
                    Transform trans = cloudObj.transform.GetChild(i);
                    Destroy(trans.gameObject);
                }
                cloud.OnGameRecreate();
            }
        }
    }
}
