using UnityEngine;

/// <summary>
/// Homing for the missile: every frame it turns to face target and moves toward it. At 12 units
/// per second it is faster than the plane (0.15 per frame, 9 per second at 60 fps), so it catches
/// a plane that does not dodge.
/// </summary>
public class AIFollow : MonoBehaviour
{
    public Transform target;
    public float speed = 12f;

    void Update()
    {
        // A destroyed target leaves the missile where it is.
        if (!target)
            return;

        Vector3 toTarget = target.position - transform.position;
        toTarget.z = 0;
        float distance = toTarget.magnitude;
        if (distance <= 0)
            return;

        // The sprite points along its local up axis, as the plane's does.
        float angle = Mathf.Atan2(toTarget.y, toTarget.x) * Mathf.Rad2Deg - 90;
        transform.rotation = Quaternion.Euler(0, 0, angle);
        transform.Translate(0, Mathf.Min(speed * Time.deltaTime, distance), 0);
    }
}
