/*
 * Wraps Unity pointer and axis event data together with the raycast hits under the pointer, so
 * handlers can read the hits and mark the event as consumed.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace Zallanex.Infrastructure
{
    public class PointerEventArgs : System.EventArgs
    {
        public PointerEventArgs(PointerEventData ped, List<RaycastResult> underPointer)
        {
            PointerEventData = ped;
            RaycastResults = underPointer;
        }

        /// <summary>
        /// Use and Used forward to the wrapped PointerEventData, so marking the event here is
        /// visible to anything else holding that same data object.
        /// </summary>
        public void Use()
        {
            PointerEventData.Use();
        }

        public bool Used
        {
            get { return PointerEventData.used; }
        }

        public PointerEventData PointerEventData { get; private set; }

        /// <summary>
        /// Holds the list passed to the constructor by reference, so changes the caller makes to it
        /// show up here.
        /// </summary>
        public List<RaycastResult> RaycastResults { get; private set; }
    }

    public class AxisEventArgs : System.EventArgs
    {
        public AxisEventArgs(AxisEventData aed, List<RaycastResult> underPointer)
        {
            AxisEventData = aed;
            RaycastResults = underPointer;
        }

        public void Use()
        {
            AxisEventData.Use();
        }

        public bool Used
        {
            get { return AxisEventData.used; }
        }

        public AxisEventData AxisEventData { get; private set; }

        public List<RaycastResult> RaycastResults { get; private set; }
    }
}
