using UnityEngine;

namespace Zallanex.ViewModels
{
	public static class UnityExtensions
	{
		// A locked group takes no input (the arrow of the guide locks all but the control it points at).
		public static void Lock(this CanvasGroup group)
		{
			group.interactable = false;
			group.blocksRaycasts = false;
		}

		/// <summary>
		/// Restores both flags that Lock clears, so the group takes clicks and blocks raycasts
		/// again.
		/// </summary>
		public static void Unlock(this CanvasGroup group)
		{
			group.interactable = true;
			group.blocksRaycasts = true;
		}

		public static bool IsNaN(this Vector3 vector)
		{
			return float.IsNaN(vector.x) || float.IsNaN(vector.y) || float.IsNaN(vector.z);
		}
	}
}
