// Stand-in for the Unity engine: Camera, Renderer, SpriteRenderer, ParticleSystem (state only, nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The Camera on the active object named "Main Camera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.Snapshot())
                {
                    if (go.name != "Main Camera" || !go.activeInHierarchy) continue;
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled) return camera;
                }
                return null;
            }
        }
    }

    public class Renderer : Component
    {
        // A sprite of one world unit, scaled like its object.
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(s.x), System.Math.Abs(s.y), System.Math.Abs(s.z)));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    // No particles: stopping has nothing to stop.
    public class ParticleSystem : Component
    {
        public void Stop() { }
    }
}
