/*
 * Missile behavior. Touching an object named Airship, EnergySkill or Missile spawns a MissileBlast
 * at the missile's position, destroys the missile and adds one point to ScoreManager. While
 * enabled, the missile also listens for GameRestart and explodes the same way, without scoring.
 */
using BaseCore.Singleton;
using GoPlane.Data;
using NotificationCenter;
using UnityEngine;

public class MissileComponent : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log(other.gameObject.name);
        // When two missiles collide, each receives the trigger, so the score rises by 2.
        if (other.gameObject.name == "Airship" || other.gameObject.name == "EnergySkill" || other.gameObject.name == "Missile")
        {
            // 导弹 爆炸动画
            GameObject blast = Resources.Load("Prefabs/MissileBlast", typeof(GameObject)) as GameObject;
            Vector3 pos = transform.position;
            pos.z = -1;
            GameObject gameObject = Instantiate(blast, pos, Quaternion.Euler(0, 0, 0));
            gameObject.name = "MissileBlast";
            // Destroy takes effect at the end of the frame, so the score increment below still
            // runs.
            Destroy(this.gameObject);

            // 加分
            MonoSingleton<ScoreManager>.Instance.score += 1;
        }
    }

    private void OnEnable()
    {
        // GetEnergy sends GameRestart when the plane is hit, so every enabled missile clears
        // itself.
        Singleton<NotificationController>.Instance.AddNotificationListener(GameNotification.GameRestart, OnGameStop);
    }

    private void OnDisable()
    {
        Singleton<NotificationController>.Instance.RemoveEventListener(GameNotification.GameRestart, OnGameStop);
    }

    private void OnGameStop(Notification notification)
    {
        // 爆炸动画
        GameObject blast = Resources.Load("Prefabs/MissileBlast", typeof(GameObject)) as GameObject;
        Vector3 pos = transform.position;
        pos.z = -1;
        GameObject gameObject = Instantiate(blast, pos, Quaternion.Euler(0, 0, 0));
        gameObject.name = "MissileBlast";
        Destroy(this.gameObject);
    }
}
