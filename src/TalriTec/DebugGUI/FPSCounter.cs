using UnityEngine;

namespace TalriTec.DebugGUI
{
    /// <summary>
    /// Frames per second, averaged over half a second of frames; Update once a frame.
    /// </summary>
    public class FPSCounter
    {
        public float fps;

        private int frames_;
        private float elapsed_;

        public void Update()
        {
            frames_++;
            elapsed_ += Time.deltaTime;
            if (elapsed_ >= 0.5f)
            {
                fps = frames_ / elapsed_;
                frames_ = 0;
                elapsed_ = 0f;
            }
        }
    }
}
