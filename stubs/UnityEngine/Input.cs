// Stand-in for Unity's UnityEngine.Input, KeyCode, Touch and Event (no engine; see README): there is no input device;
// the host's hand (host/Steps.cs) moves the pointer and presses the left button (Mouse0) or a key through StandInPoint
// and StandInKey, felt from the next frame on, as a device is.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, C = 99, D, E, I = 105, L = 108, M, N, S = 115, W = 119,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, RightControl = 305, LeftControl, LeftShift = 304, Mouse0 = 323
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
        static Vector3 pointer;
        static readonly Dictionary<KeyCode, int> down = new Dictionary<KeyCode, int>(), up = new Dictionary<KeyCode, int>();

        public static Vector3 mousePosition { get { return pointer; } }
        public static int touchCount { get { return 0; } }
        public static string inputString { get { return ""; } }

        // The pointer is at a point of the screen (pixels from the bottom left).
        public static void StandInPoint(float x, float y)
        {
            pointer = new Vector3(x, y, 0f);
        }

        // A key or the left button (Mouse0) goes down or up: GetKeyDown / GetKeyUp hold for the next frame.
        public static void StandInKey(KeyCode key, bool pressed)
        {
            (pressed ? down : up)[key] = Time.frameCount + 1;
        }

        static int Frame(Dictionary<KeyCode, int> frames, KeyCode key)
        {
            int frame;
            return frames.TryGetValue(key, out frame) ? frame : -1;
        }

        public static Touch GetTouch(int index)
        {
            throw new System.ArgumentException("Index out of bounds.");
        }

        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }

        public static bool GetKey(KeyCode key)
        {
            int pressed = Frame(down, key), released = Frame(up, key);
            return pressed > 0 && Time.frameCount >= pressed && (released < pressed || Time.frameCount < released);
        }

        public static bool GetKeyDown(KeyCode key) { return Frame(down, key) == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return Frame(up, key) == Time.frameCount; }
        public static bool GetMouseButton(int button) { return button == 0 && GetKey(KeyCode.Mouse0); }
        public static bool GetMouseButtonDown(int button) { return button == 0 && GetKeyDown(KeyCode.Mouse0); }
        public static bool GetMouseButtonUp(int button) { return button == 0 && GetKeyUp(KeyCode.Mouse0); }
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
