/*
 * Slider that drops axis move events while W, A, S or D is held, pressed or released this frame,
 * passing all other moves to the base Slider.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Per button hotkeys blocker
/// </summary>
public class SliderMouseOnly : Slider
{
    private static List<KeyCode> Prohibited = new List<KeyCode>()
    {
        KeyCode.W, KeyCode.A, KeyCode.S, KeyCode.D
    };

    public override void OnMove(AxisEventData eventData)
    {
        // The bound of 4 matches the list's size.
        for( int i = 0; i < 4; i++)
        {
            KeyCode key = SliderMouseOnly.Prohibited[i];

            if (Input.GetKey(key))
                return;

            if (Input.GetKeyDown(key))
                return;

            if (Input.GetKeyUp(key))
                return;
        }

        base.OnMove(eventData);
    }
}
