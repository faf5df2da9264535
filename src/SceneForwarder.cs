using UnityEngine;
using JetBrains.Annotations;

public class SceneForwarder : MonoBehaviour {
	[SerializeField][UsedImplicitly]
	private Object ForwardScene; //hack to get Scene as Object
	
	// Use this for initialization
	void Awake () {
		// Acts only when no active _GlobalEnv exists: hides itself, then loads ForwardScene by
		// name.
		if (GameObject.Find("_GlobalEnv") == null) {
			gameObject.SetActive(false);
			Application.LoadLevelAsync(ForwardScene.name);	
		}
		
	}	
}
