/*
 * A trail that copies its target's position each frame. Once the target is gone, it stops the
 * particle system and destroys itself 3 s later, giving particles already emitted time to fade.
 */
using UnityEngine;

public class TailFollow : MonoBehaviour
{
    public ParticleSystem system;
    public Transform target;

    private bool willRemove = false;

    // Update is called once per frame
    void Update()
    {
        if (target) {
            transform.position = target.position;
        } else {
            // The flag makes the stop and the scheduled removal happen once, not on every later
            // frame.
            if (!willRemove) {
                willRemove = true;
                system.Stop();
                Invoke("remove", 3);
            }
        }
    }

    void remove() {
        Destroy(gameObject);
    }
}
