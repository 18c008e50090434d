// Stand-in for the Unity engine: 2D colliders and trigger enters (OnTriggerEnter2D on the frame two colliders start to overlap).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        internal Vector2 WorldCenter => transform.position;

        // Half sizes of the collider's axis-aligned box, or the radius (x) of a circle.
        internal virtual Vector2 HalfSize => Vector2.zero;
        internal virtual bool IsCircle => false;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle => true;
        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
                return new Vector2(r, r);
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2 HalfSize
        {
            get
            {
                Vector3 s = transform.lossyScale;
                // The box stays axis-aligned because the transform's rotation is ignored, whereas
                // Unity turns a BoxCollider2D with its transform.
                return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
            }
        }
    }

    internal static class Triggers
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        // Pairs of active, enabled colliders on different objects; a new overlap sends
        // OnTriggerEnter2D(other) to the behaviours of both objects.
        internal static void Check()
        {
            var colliders = new List<Collider2D>();
            foreach (GameObject go in Scene.Snapshot())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.enabledFlag && !col.isDestroyed) colliders.Add(col);

            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any overlap counts here, unlike Unity, which sends trigger messages only
                    // when a trigger collider and a Rigidbody2D are involved; no OnTriggerStay2D
                    // or OnTriggerExit2D is ever sent either.
                    if (a.go == b.go || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) entered.Add((a, b));
                }
            touching = now;

            foreach (var (a, b) in entered)
            {
                if (a.go.activeInHierarchy) a.go.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
                if (b.go.activeInHierarchy) b.go.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
            }
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.WorldCenter, cb = b.WorldCenter, ha = a.HalfSize, hb = b.HalfSize;
            if (a.IsCircle && b.IsCircle)
            {
                float dx = ca.x - cb.x, dy = ca.y - cb.y, r = ha.x + hb.x;
                return dx * dx + dy * dy < r * r;
            }
            if (a.IsCircle || b.IsCircle)
            {
                if (b.IsCircle) { (ca, cb) = (cb, ca); (ha, hb) = (hb, ha); }
                // a is the circle, b the box: distance from the circle's center to the box.
                float px = Math.Clamp(ca.x, cb.x - hb.x, cb.x + hb.x), py = Math.Clamp(ca.y, cb.y - hb.y, cb.y + hb.y);
                float dx = ca.x - px, dy = ca.y - py;
                return dx * dx + dy * dy < ha.x * ha.x;
            }
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }
    }
}
