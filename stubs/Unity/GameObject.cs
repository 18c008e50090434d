// Stand-in for the Unity engine: GameObject (components, activation, SendMessage, Find).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal readonly bool isAsset;   // part of a loaded prefab file: no messages, not in the scene
        internal bool keepOnLoad;

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = new Transform();
            Attach(transform);
            if (!asset) Scene.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;

        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => activeSelfFlag && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy);
        // Unity's obsolete property: reads activeInHierarchy, writes SetActive.
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        // Awake/OnEnable (or OnDisable) run at once for the objects whose activeInHierarchy changes.
        public void SetActive(bool value)
        {
            // Setting a destroyed object active or inactive does nothing here. Unity throws a
            // MissingReferenceException when a destroyed GameObject is used.
            if (activeSelfFlag == value || isDestroyed) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Lifecycle.ActiveChanged(this, was);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (!isAsset && activeInHierarchy && c is MonoBehaviour mb) Lifecycle.BecameActive(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components) if (c is T t) list.Add(t);
            return list.ToArray();
        }

        // Calls the method on every MonoBehaviour of this (active) object, private ones too.
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options, false);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => SendMessage(methodName, value, options, true);

        void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
        {
            bool received = false;
            if (activeInHierarchy && !isAsset)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour mb && !mb.isDestroyed)
                        received |= Messages.Call(mb, methodName, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }

        // By name or "a/b" path; active objects only.
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject root in Scene.Roots())
                {
                    if (root.name != parts[0] || !root.activeInHierarchy) continue;
                    Transform t = parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject root in Scene.Roots())
            {
                GameObject found = FindActive(root, name);
                if (found != null) return found;
            }
            return null;
        }

        static GameObject FindActive(GameObject go, string name)
        {
            if (!go.activeSelfFlag) return null;
            if (go.name == name) return go;
            foreach (Transform child in go.transform.children)
            {
                GameObject found = FindActive(child.gameObject, name);
                if (found != null) return found;
            }
            return null;
        }
    }
}
