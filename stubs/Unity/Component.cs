// Stand-in for the Unity engine: Component, Behaviour (enabled) and MonoBehaviour (coroutines, Invoke).
using System;
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        internal bool enabledFlag = true;

        // Turning a MonoBehaviour on or off runs OnEnable/OnDisable when its object is active.
        public bool enabled
        {
            get => enabledFlag;
            set
            {
                if (enabledFlag == value) return;
                enabledFlag = value;
                if (this is MonoBehaviour mb) Lifecycle.EnabledChanged(mb);
            }
        }

        public bool isActiveAndEnabled => enabledFlag && go != null && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnableCalled;

        // Runs at once up to the first yield; then resumes in the player loop. Needs an active object.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (isDestroyed || go == null || go.isAsset || !go.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        // Calls the method (private ones too) after `time` seconds, in the player loop.
        public void Invoke(string methodName, float time) => PlayerLoop.ScheduleInvoke(this, methodName, time);
    }
}
