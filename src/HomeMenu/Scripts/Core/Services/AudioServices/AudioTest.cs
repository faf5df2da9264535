using UnityEngine;

public class AudioTest : MonoBehaviour {
	AudioSource source;
	
	// Use this for initialization
	void Start () {
	source = GetComponent<AudioSource>();	
	}
	
	// Update is called once per frame
	void Update () {

		if(Input.GetMouseButton(0))
		{
			
			WWW staticUrl = new WWW(string.Concat("file://", Application.streamingAssetsPath, @"/mp3test/button-1.mp3"));
			
			AudioClip audioClip = staticUrl.GetAudioClip(false, true, AudioType.MPEG);
			while(!audioClip.isReadyToPlay) {
			}
			System.Log.Info("playing mp3");
			source.PlayOneShot(audioClip);
			
		}
		
		if(Input.GetMouseButton(1))
		{
			
			WWW staticUrl = new WWW(string.Concat("file://", Application.streamingAssetsPath, @"/mp3test/button.ogg"));
			
			AudioClip audioClip = staticUrl.GetAudioClip(false, false, AudioType.OGGVORBIS);
			while(!audioClip.isReadyToPlay) {
			}
			System.Log.Info("playing ogg");
			source.PlayOneShot(audioClip);
			
		}
		
	}
}
