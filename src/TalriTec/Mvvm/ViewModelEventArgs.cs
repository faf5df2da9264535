/*
 * Wrap the Unity event system's pointer and axis event data so that view model events carry it;
 * Use marks the pointer event as used for the event system.
 */
namespace TalriTec.Mvvm
{
    using System;
    using UnityEngine.EventSystems;

    /// <summary>Pointer event of a view model.</summary>
    public class ViewModelPointerEventArgs : EventArgs
    {
        public ViewModelPointerEventArgs(PointerEventData pointerEventData)
        {
            PointerEventData = pointerEventData;
        }

        public void Use()
        {
            PointerEventData.Use();
        }

        public PointerEventData PointerEventData { get; private set; }
    }

    /// <summary>Move (axis) event of a view model.</summary>
    public class ViewModelAxisEventArgs : EventArgs
    {
        public ViewModelAxisEventArgs(AxisEventData axisEventData)
        {
            AxisEventData = axisEventData;
        }

        public AxisEventData AxisEventData { get; private set; }
    }
}
