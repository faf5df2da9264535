/*
 * Event data carrying the actor's position when IsometricActor finishes one movement step.
 */
using System;
using UnityEngine;

namespace Zallanex.ViewModels
{
	public class MovementCompleteEventArgs : EventArgs {

		public MovementCompleteEventArgs(Vector3 currentPosition) {
			CurrentPosition = currentPosition;
		}

		public Vector3 CurrentPosition {
			get;
			private set;
		}
	}
}
