// Stand-in for the Unity engine: Input mouse state, set by the host through EngineHost.SetMouse.
namespace UnityEngine
{
    public static class Input
    {
        public static Vector3 mousePosition => InputState.position;
        public static bool GetMouseButton(int button) => button == 0 && InputState.held;
        public static bool GetMouseButtonDown(int button) => button == 0 && InputState.down;
        public static bool GetMouseButtonUp(int button) => button == 0 && InputState.up;
    }

    // EngineHost.SetMouse calls Set; EngineHost.Step calls NextFrame at the end of each frame, so
    // the Down/Up flags hold for exactly one frame.
    internal static class InputState
    {
        internal static Vector3 position;
        internal static bool held, down, up;

        internal static void Set(Vector3 mousePosition, bool buttonDown)
        {
            position = mousePosition;
            if (buttonDown && !held) down = true;
            if (!buttonDown && held) up = true;
            held = buttonDown;
        }

        internal static void NextFrame() { down = false; up = false; }
    }
}
