// Stand-in for Unity's UnityEngine.Input, KeyCode, Touch and Event (no engine; see README): there is no input device, so nothing is ever
// pressed; the mouse stands where the host's last click put it (UnityPlayer.Pointer).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, C = 99, D, E, I = 105, L = 108, M, N, S = 115, W = 119,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, RightControl = 305, LeftControl, LeftShift = 304
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        public static Vector3 mousePosition { get { return UnityPlayer.Pointer; } }
        public static int touchCount { get { return 0; } }
        public static string inputString { get { return ""; } }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
    }

    public sealed class Event
    {
        public static Event current { get; internal set; }

        public bool isMouse
        {
            get { return false; }
        }
    }
}
