// Stand-in for the Unity engine: Object (destroyed-object null rules, Instantiate, Destroy) and the field attributes.
using System;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool isDestroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        // A destroyed object equals null and is false as a bool, as in Unity.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.isDestroyed;
        public static implicit operator bool(Object exists) => !Dead(exists);
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && Dead(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().FullName + ")";

        internal Object ShallowCopy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object =>
            (T)Cloner.Instantiate(original, null, false, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object =>
            (T)Cloner.Instantiate(original, parent, false, null, null);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object =>
            (T)Cloner.Instantiate(original, parent, worldPositionStays, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            (T)Cloner.Instantiate(original, null, false, position, rotation);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object =>
            (T)Cloner.Instantiate(original, parent, false, position, rotation);

        // Deferred to the end of the frame.
        public static void Destroy(Object obj) { if (obj) PlayerLoop.ScheduleDestroy(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            if ((obj as GameObject ?? (obj as Component)?.gameObject)?.isAsset == true)
            {
                Console.Error.WriteLine("Destroying assets is not permitted to avoid data loss.");
                return;
            }
            if (obj is GameObject go) Lifecycle.DestroyGameObject(go);
            else if (obj is Transform) Console.Error.WriteLine("Can't destroy Transform component of '" + obj.name + "'.");
            else if (obj is Component c) Lifecycle.DestroyComponent(c);
            else obj.isDestroyed = true;
        }

        // Only root objects are kept, as in Unity.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Scene.Snapshot())
            {
                if (!go.activeInHierarchy) continue;
                if (go is T found) return found;
                foreach (Component c in go.components)
                    if (c is T t) return t;
            }
            return null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        /// <summary>
        /// The menu name is dropped; in Unity it sets where the component appears in the editor's
        /// Add Component menu.
        /// </summary>
        public AddComponentMenu(string menuName) { }
    }
}
