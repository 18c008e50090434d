/*
 * Off-screen pointer for this object. Start creates an arrow sprite under the main camera and
 * finds the GameObject named "Plane". Each frame it takes the offset from the plane to this object
 * and rotates the arrow along it, keeping the arrow's "Energy" child upright. The arrow is shown
 * only when the offset leaves the camera's view, and it is pinned to the screen edge on the larger
 * axis.
 */
using UnityEngine;

public class IndicatorComponent : MonoBehaviour
{
    Transform target;//提示物体
    public GameObject spritePrefab;
    GameObject sprite;
    void Start()
    {
        // Parenting the arrow to the camera makes its localPosition camera-relative, so the edge
        // placement below is in view coordinates.
        sprite = Instantiate(spritePrefab,new Vector3(), Quaternion.Euler(0,0,0), Camera.main.transform);
        target = GameObject.Find("Plane").transform;
    }

    // The arrow hangs under the camera, so it goes with the object it points at.
    void OnDestroy()
    {
        Destroy(sprite);
    }

    // Update is called once per frame
    void Update()
    {
        if (sprite && target)
        {
            // 目标方向
            Vector3 forward = transform.position - target.transform.position;
            // Example: an object straight to the plane's right gives Atan2(0, 1) = 0, and
            // subtracting π/2 turns the arrow to -90°.
            float angle = Mathf.Atan2(forward.y, forward.x) - Mathf.PI / 2;
            sprite.transform.rotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
            // The child's local rotation cancels the parent's, so its net angle stays 0.
            sprite.transform.Find("Energy").localRotation = Quaternion.Euler(0, 0, -angle * Mathf.Rad2Deg);
            SpriteRenderer sr = sprite.GetComponent<SpriteRenderer>();
            Vector3 sprite_size = sr.bounds.size;


            float camera_height = Camera.main.orthographicSize;
            // This value is the aspect ratio. Example: orthographicSize 5 on a 1080×1920 screen
            // gives a view 10 units high and 5.625 wide.
            float camera_width = (float)Screen.width * 1f / (float)Screen.height;
            float center_x = forward.x;
            float center_y = forward.y;

            float target_width = sprite_size.x;
            float target_height = sprite_size.y;

            float screen_height = camera_height * 2;
            float screen_width = screen_height * camera_width;

            float x = 0;
            float z = 0;

            // 相对位移绝对值
            float d_abs_x = Mathf.Abs(center_x);
            // Example: with the view above, an offset of (4, 1) exceeds the half-width of 2.81, so
            // the arrow is shown.
            float d_abs_y = Mathf.Abs(center_y);

            sprite.SetActive(d_abs_x > screen_width / 2 || d_abs_y > screen_height / 2);

            // 横纵看哪一个偏差大
            if (d_abs_x > d_abs_y)
            {
                // When the horizontal offset is larger, the arrow sits on the left or right edge
                // and its y is clamped. Both are inset by half the sprite size so the sprite stays
                // inside the view.
                x = (screen_width / 2 - target_width / 2) * (center_x > 0 ? 1 : -1);
                z = Mathf.Min(Mathf.Max(center_y, -(screen_height / 2 - target_height / 2)), (screen_height / 2 - target_height / 2));

                sprite.transform.localPosition = new Vector3(x, z, 1);
            }
            else
            {
                x = Mathf.Min(Mathf.Max(center_x, -(screen_width / 2 - target_width / 2)), (screen_width / 2 - target_width / 2));
                z = (screen_height / 2 - target_height / 2) * (center_y > 0 ? 1 : -1);

                sprite.transform.localPosition = new Vector3(x, z, 1);
            }
        }
    }
}
