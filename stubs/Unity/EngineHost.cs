// Stand-in for the Unity engine: EngineHost, the API the host (player, Android side, tests) drives the engine with, and Time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class EngineHost
    {
        static readonly Dictionary<string, Func<string, object[], object>> androidClasses = new Dictionary<string, Func<string, object[], object>>();
        static readonly List<(string objectName, string methodName, string message)> pendingMessages = new List<(string, string, string)>();

        // One frame; see PlayerLoop.Step for the order.
        public static void Step(float deltaTime) => PlayerLoop.Step(deltaTime);

        // SceneManager.LoadScene(name) destroys the roots not kept by DontDestroyOnLoad, then calls this.
        public static Action<string> SceneBuilder;

        // PlayerPrefs loads from / saves to this JSON file.
        public static string PlayerPrefsPath;

        public static void RegisterAndroidClass(string javaClassName, Func<string, object[], object> handler) =>
            androidClasses[javaClassName] = handler;

        internal static Func<string, object[], object> AndroidClass(string javaClassName) =>
            androidClasses.TryGetValue(javaClassName, out var handler) ? handler : null;

        // Delivered at the start of the next Step as SendMessage(methodName, message, DontRequireReceiver).
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            lock (pendingMessages) pendingMessages.Add((objectName, methodName, message));
        }

        internal static void DeliverMessages()
        {
            (string, string, string)[] batch;
            lock (pendingMessages) { batch = pendingMessages.ToArray(); pendingMessages.Clear(); }
            foreach (var (objectName, methodName, message) in batch)
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null) Console.WriteLine("SendMessage: object " + objectName + " not found!");
                else go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
            }
        }

        public static void SetMouse(Vector3 position, bool buttonDown) => InputState.Set(position, buttonDown);

        // Every live scene object (active or not, DontDestroyOnLoad ones too), in creation order.
        public static IEnumerable<GameObject> AllObjects() => Scene.Snapshot();
    }

    public static class Time
    {
        internal static double now;   // summed in double so that WaitForSeconds does not drift
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        internal static int frameCount;
    }
}
