// Stand-in for the Unity engine: UnityAction and UnityEvent (runtime and view-file listeners).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class UnityEvent
    {
        // A listener set in a view file: a method called by name on a target, with fixed arguments.
        [Serializable]
        internal class PersistentCall
        {
            internal Object target;
            internal string method;
            internal object[] args;
        }

        internal List<PersistentCall> persistentCalls = new List<PersistentCall>();
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();   // not copied by Instantiate
        List<UnityAction> Calls => calls ??= new List<UnityAction>();

        public void AddListener(UnityAction call) => Calls.Add(call);
        public void RemoveListener(UnityAction call) => Calls.Remove(call);
        public void RemoveAllListeners() => Calls.Clear();

        internal void AddPersistentListener(Object target, string method, object[] args) =>
            persistentCalls.Add(new PersistentCall { target = target, method = method, args = args ?? new object[0] });

        public void Invoke()
        {
            foreach (var p in persistentCalls.ToArray())
            {
                if (!p.target) continue;
                MethodInfo m = FindMethod(p.target.GetType(), p.method, p.args.Length);
                if (m == null) { Debug.LogError("UnityEvent: no method " + p.method + " on " + p.target.GetType().Name); continue; }
                m.Invoke(p.target, p.args);
            }
            foreach (var call in Calls.ToArray()) call();
        }

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                // This matches a method by name and argument count only. Unity's persistent
                // listeners also take the argument type into account.
                MethodInfo m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == argCount);
                if (m != null) return m;
            }
            return null;
        }
    }
}
