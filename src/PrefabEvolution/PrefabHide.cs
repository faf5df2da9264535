using UnityEngine;

namespace PrefabEvolution
{
	/// <summary> Specifies the hiding behavior for the prefab's hiding state </summary>
	public enum PrefabHideMode
	{
		/// <summary> Open, meaning that all child objects are visible </summary>
		Open,
		/// <summary> Closed, meaning that all child obejcts are hidden in the editor </summary>
		Closed
	}
}
