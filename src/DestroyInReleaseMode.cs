using UnityEngine;

public class DestroyInReleaseMode : MonoBehaviour
{
	// Use this for initialization
	public void Awake () {
		// Removes this object on Awake when runtime debugging tools are off.
		if( !MhlUtils.ShowRuntimeDebuggingTools ){
			Destroy(gameObject);
		}
	}
}
