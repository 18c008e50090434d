using UnityEngine;
namespace BaseCore.Singleton
{
    //挂在GameObject上的单例，继承MonoBehaviour
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        /// <summary>
        /// The live T in the scene; if there is none, a GameObject named after the class is made with
        /// T on it, kept across scene loads. The name matters: the native side sends its answers to
        /// objects by name.
        /// </summary>
        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    DontDestroyOnLoad(instance.gameObject);
                }
                return instance;
            }
        }
    }
}
