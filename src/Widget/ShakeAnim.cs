/*
 * Jitters a target sprite every frame around the position it had at Start. The position moves by
 * up to 1.5% of the sprite's size on each axis, and the Z rotation by up to 3.6 degrees.
 */
using UIFrameWork;
using UnityEngine;

namespace Widget
{
    public class ShakeAnim : MonoBehaviour
    {
        public Transform TargetGameObject;
        private const float MaxRotateOffset = 3.6f;
        private float MaxXOffset;
        private float MaxYOffset;
        private float OrignalX;
        private float OrginalY;

        void Start()
        {
            var spriteWidget = TargetGameObject.GetComponent<UISprite>();
            int width = spriteWidget.width;
            int height = spriteWidget.height;
            OrignalX = TargetGameObject.localPosition.x;
            OrginalY = TargetGameObject.localPosition.y;
            // For a sprite 200 wide and 100 tall, the offsets are at most ±3 and ±1.5 units.
            MaxXOffset = width * 0.015f;
            MaxYOffset = height * 0.015f;
        }

        void Update()
        {
            float xRandom = Random.Range(-1f, 1f);
            float yRandom = Random.Range(-1f, 1f);
            float rotateRandom = Random.Range(-1f, 1f);
            // Each frame draws fresh random values, so the shake does not build up over time. The
            // two-argument Vector3 sets z to 0.
            TargetGameObject.localPosition =
                new Vector3(OrignalX + xRandom * MaxXOffset, OrginalY + yRandom * MaxYOffset);
            TargetGameObject.localEulerAngles = new Vector3(0, 0, rotateRandom * MaxRotateOffset);
        }
    }
}
