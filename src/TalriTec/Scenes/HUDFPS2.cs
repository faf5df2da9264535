using UnityEngine;
using UnityEngine.UI;
using TalriTec.DebugGUI;

namespace TalriTec.Scenes
{
    // Frame rate display: writes the frames per second into the Text of its object.
    public class HUDFPS2 : MonoBehaviour
    {
        private FPSCounter counter_ = new FPSCounter();
        private Text text_;

        void Awake()
        {
            // Without a Text on this object, frames are still counted but nothing is shown.
            text_ = GetComponent<Text>();
        }

        void Update()
        {
            counter_.Update();
            if (text_ != null)
            {
                // One decimal, e.g. "59.8 FPS".
                text_.text = counter_.fps.ToString("F1") + " FPS";
            }
        }
    }
}
