/*
 * Holds one audio clip entry: its source, looping flag and wait time.
 */
using UnityEngine;

public class ClipData{

	public AudioClip clip;
	
	public bool loop;
	
	public AudioSource source;
	
	public float waitTime;
}
