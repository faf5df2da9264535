/*
 * On awake, immediately loads the scene named in the inspector field.
 */
using UnityEngine;

public class LoadOtherScene : MonoBehaviour
{
	public string scene = string.Empty;
    void Awake()
    {
		Application.LoadLevel(scene);
	}
}
