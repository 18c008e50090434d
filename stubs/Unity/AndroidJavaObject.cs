// Stand-in for the Unity engine: AndroidJavaObject, routed to the handler registered with EngineHost.RegisterAndroidClass.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        /// <summary>
        /// This stub ignores the constructor arguments, while Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public void Call(string methodName, params object[] args) => Send(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            object result = Send(methodName, args);
            return result == null ? default : (T)result;
        }

        object Send(string methodName, object[] args)
        {
            Func<string, object[], object> handler = EngineHost.AndroidClass(className);
            if (handler != null) return handler(methodName, args ?? new object[0]);
            Console.WriteLine("AndroidJavaObject: no class " + className + " for " + methodName);
            return null;
        }
    }
}
