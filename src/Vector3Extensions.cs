/*
 * Rounds each component of a vector to the nearest whole number.
 */
using UnityEngine;

public static class Vector3Extensions
{
	public static Vector3 RoundToInt(this Vector3 vector)
	{
		return new Vector3(Mathf.RoundToInt(vector.x), Mathf.RoundToInt(vector.y), Mathf.RoundToInt(vector.z));
	}
}
