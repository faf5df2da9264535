using UnityEngine;

/// <summary>
/// Just a blind test
/// </summary>
public class UIReciever : MonoBehaviour
{
	/// <summary>
	/// Empty: any message received here is ignored.
	/// </summary>
	public void Handler(string message)
	{
	}
}
