/*
 * Event carrying the screen position of an interaction, an Action callback and a facing direction,
 * all fixed at construction.
 */
using TalriTec.EventModel;
using System;
using UnityEngine;

namespace Zallanex.Events
{
	public class ObjectInteractedEventArgs
	{
		/// <summary>
		/// The shorter constructor leaves FacingDirection as Vector3.zero, a value the
		/// three-argument form can also be given explicitly.
		/// </summary>
		public ObjectInteractedEventArgs(Vector3 screenPos, Action action)
        {
            ScreenPosition = screenPos;
            Action = action;
			FacingDirection = Vector3.zero;
        }

		public ObjectInteractedEventArgs(Vector3 screenPos, Vector3 facingDirection, Action action)
		{
			ScreenPosition = screenPos;
			Action = action;
			FacingDirection = facingDirection;
		}

		public Vector3 ScreenPosition
        {
            get; private set;
        }

        public Action Action
        {
            get; private set;
        }

		public Vector3 FacingDirection
		{
			get; private set;
		}
    }

    public class ObjectInteractedEvent : CompositeEvent<ObjectInteractedEventArgs>
	{}
}
