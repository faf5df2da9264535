/*
 * Plays sound files from the streaming assets folder on mouse input. Each qualifying frame loads a
 * clip through WWW and hands it to a coroutine that plays it once it is ready.
 */
using UnityEngine;
using System.Collections;

public class AudioTest : MonoBehaviour {
	AudioSource source;
	
	// Use this for initialization
	void Start () {
	source = GetComponent<AudioSource>();	
	}
	
	private IEnumerator PlayWhenReady(WWW www, AudioClip clip, string message) {
		// Polls once per frame until enough of the clip has loaded to play, then logs and plays
		// it.
		while(!clip.isReadyToPlay) {
			yield return null;
		}
		System.Log.Info(message);
		source.PlayOneShot(clip);
	}
	
	// Update is called once per frame
	void Update () {

		// GetMouseButton is true on every frame the button is held, so a new load and coroutine
		// start on each of those frames. The left button loads the MP3 as a streamed 2D clip.
		if(Input.GetMouseButton(0))
		{
			
			WWW staticUrl = new WWW(string.Concat("file://", Application.streamingAssetsPath, @"/mp3test/button-1.mp3"));
			
			AudioClip audioClip = staticUrl.GetAudioClip(false, true, AudioType.MPEG);
			StartCoroutine(PlayWhenReady(staticUrl, audioClip, "playing mp3"));
			
		}
		
		if(Input.GetMouseButton(1))
		{
			
			WWW staticUrl = new WWW(string.Concat("file://", Application.streamingAssetsPath, @"/mp3test/button.ogg"));
			
			// The right button loads the Ogg file as a 2D clip without streaming.
			AudioClip audioClip = staticUrl.GetAudioClip(false, false, AudioType.OGGVORBIS);
			StartCoroutine(PlayWhenReady(staticUrl, audioClip, "playing ogg"));
			
		}
		
	}
}
