// Stand-in for the Unity engine: SceneManager (scenes are built by the host through EngineHost.SceneBuilder) and AsyncOperation.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int doneFrame;
        public bool isDone => Time.frameCount >= doneFrame;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Destroys every root not kept by DontDestroyOnLoad, then the host builds the named scene.
        // Asked for during a frame, this happens at the end of that frame.
        public static void LoadScene(string sceneName) => PlayerLoop.LoadScene(sceneName);

        // Same load; isDone is true from the next frame on.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { doneFrame = Time.frameCount + 1 };
            PlayerLoop.LoadScene(sceneName);
            return op;
        }
    }
}
