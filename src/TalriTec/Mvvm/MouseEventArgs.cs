namespace TalriTec.Mvvm
{
    using UnityEngine;

    /// <summary>
    /// Event data for mouse events.
    /// </summary>
    /// <remarks>
    /// Provides additional information about the state of the mouse and its buttons
    /// and other device on the mouse.
    /// </remarks>
    public class MouseEventArgs
    {
        /// <summary>
        /// The 2D position is stored as a Vector3 with z set to 0.
        /// </summary>
        public MouseEventArgs(MouseButton buttons, int clicks, float wheelDelta, Vector2 position, Ray ray)
        {
            Buttons = buttons;
            Clicks = clicks;
            WheelDelta = wheelDelta;
            Position = position;
            Ray = ray;
        }


        public MouseEventArgs() {
            Buttons = MouseButton.None;
            Clicks = 0;
            WheelDelta = 0;
            Position = Vector3.zero;
        }

        public MouseButton Buttons { get; set; }
        public int Clicks { get; set; }
        public float WheelDelta { get; set; }

        public Vector3 MoveDelta { get; set; }

        public Vector3 Position { get; set; }
        public Ray Ray { get; set; }

        public bool Handled { get; set; }


        /// <summary>
        /// Copies every value except Handled, so the copy starts unhandled. MoveDelta is set
        /// separately because the constructor has no parameter for it.
        /// </summary>
        public MouseEventArgs Clone() {
            return new MouseEventArgs(Buttons, Clicks, WheelDelta, Position, Ray) { MoveDelta = MoveDelta };
        }
    }
}
