using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BaseCore.Singleton;

namespace GiftNewwork
{
    /// <summary>
    /// Kept across scene loads; checks the requests of GiftClient every frame and hands each result
    /// to its callback on the main loop, in the order the requests were made.
    /// </summary>
    public class GiftClientRunner : MonoSingleton<GiftClientRunner>
    {
        private readonly Queue<KeyValuePair<Task, Action>> pending = new Queue<KeyValuePair<Task, Action>>();

        public static void WaitFor<T>(Task<T> task, Action<T> onDone)
        {
            Instance.pending.Enqueue(new KeyValuePair<Task, Action>(task, () => onDone(task.Result)));
        }

        void Update()
        {
            while (pending.Count > 0 && pending.Peek().Key.IsCompleted)
            {
                pending.Dequeue().Value();
            }
        }
    }
}
