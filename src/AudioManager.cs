/*
 * Plays sound effects and background music through two AudioSources, and every play path is gated
 * by a persisted sound-enabled flag. Static clips come from the serialized list and are indexed by
 * name at awake. Sounds named by URL or by code are resolved through the asset manager to a file
 * path and loaded into a new clip. Clips that are not ready yet wait in a queue that Update
 * drains, either playing them or dropping them after a timeout. Stopping a source destroys any
 * runtime-created clip and removes its queued entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using UnityEngine;
using Zallanex.Utils;
using Ninject;
using UnityEngine.UI;
using TalriTec.EventModel;
using TalriTec.Infrastructure;
using TalriTec.JsTree;
using TalriTec.Mvvm;

using Object = UnityEngine.Object;
using Version = Zallanex.Services.ClientVersion;

[JsTreeClass("impact")]
public class AudioManager : ViewModelBase, IAudioManager {
	/// <summary>
	/// Clips packed ahead of time; OnAwake indexes them by clip name.
	/// </summary>
	[SerializeField]
	public List<AudioClip> sounds;
	// Проигрывание фоновой музыки через отдельный аудиоисточник
	public AudioSource m_musicSource;

	[Inject]
	private IAssetManager AssetManager { get; set; }

	[Inject]
	private MhlAmfTestDataContext DataContext { get; set; }

	[Inject]
	private IJsTreeRegistry JsTreeRegistry { get; set; }

	[Inject]
	private IPersistenceService PersistentService { get; set; }

	/// <summary>
	/// Effects source, taken from this GameObject in OnAwake; music uses m_musicSource.
	/// </summary>
	private AudioSource audioSource_;

	/// <summary>
	/// Name-to-clip map built from sounds; membership also marks a clip as static, so StopSource
	/// never destroys it.
	/// </summary>
	private Dictionary<string, AudioClip> soundIndex_;
	/// <summary>
	/// Clips waiting to become ready, each with its target source, loop flag and elapsed wait time.
	/// </summary>
	private List<ClipData> waitClips_;

	private SoundEnabledEvent m_soundEnabledEvent;

	/// <summary>
	/// The index and the wait list must exist before any play call or the first Update, since both
	/// read them without null checks.
	/// </summary>
	protected override void OnAwake()
	{
		JsTreeRegistry.RegisterJsTreeObject(this);
		waitClips_ = new List<ClipData>();
		audioSource_ = GetComponent<AudioSource>();
		var index = new Dictionary<string, AudioClip>();
		foreach (var clip in sounds)
		{
			if (clip != null)
			{
				// Null entries are skipped; with duplicate names the later clip wins.
				index[clip.name] = clip;
			}
		}
		Log.Info("sound index updated, added {0} sounds.", index.Count);
		SetSoundIndex(index);

		if (m_soundEnabledEvent == null)
		{
			m_soundEnabledEvent = NiftyInsert.Get<IEventAggregator>().GetEvent<SoundEnabledEvent>();
		}

		// Applies the persisted flag to the global listener volume at startup, then publishes it
		// so subscribers start in sync.
		AudioListener.volume = PersistentService.Data.SoundEnabled ? 1f : 0f;
		if (m_soundEnabledEvent != null)
		{   
            m_soundEnabledEvent.Publish(new SoundEnabledEventArgs { enabled = PersistentService.Data.SoundEnabled });
		}
	}

	/// <summary>
	/// Persists the flag and marks storage dirty; disabling also stops both sources, which releases
	/// any non-static clips they held.
	/// </summary>
	public void SetSoundEnabled(bool enabled)
	{
		PersistentService.Data.SoundEnabled = enabled;
		PersistentService.Dirty();
		AudioListener.volume = PersistentService.Data.SoundEnabled ? 1f : 0f;
		if (!enabled)
		{
			Stop();
			StopMusic ();
		}
		if (m_soundEnabledEvent != null)
		{   
            m_soundEnabledEvent.Publish(new SoundEnabledEventArgs { enabled = PersistentService.Data.SoundEnabled });
		}
	}

	void SetSoundIndex(Dictionary<string, AudioClip> soundIndex)
	{
		soundIndex_ = soundIndex;
	}

	/// <summary>
	/// Reads go through GetSound, so an unknown code throws; writes always throw.
	/// </summary>
	public AudioClip this [string code] {
		get {
			return GetSound(code);
		}
		set {
			throw new NotImplementedException("Use Trackable Packer Policy in Sound Packer to fill in sounds");
		}
	}

	/// <summary>
	/// ContainsValue scans every entry, so the cost grows with the number of packed sounds.
	/// </summary>
	bool IsStaticClip(AudioClip clip)
	{
		return soundIndex_.ContainsValue(clip);
	}

	public AudioClip GetSound(string code)
	{
		if (soundIndex_.ContainsKey(code))
		{
			return soundIndex_[code];
		}
		throw new KeyNotFoundException(string.Format("Sound named {0} not found, maybe you need to repack sounds", code));
	}

	/// <summary>
	/// Silently does nothing when sound is off or the clip or source is null; stopping first cuts
	/// off whatever the source was playing.
	/// </summary>
	void playClip(AudioSource source, AudioClip clip, bool loop)
	{
		if (!PersistentService.Data.SoundEnabled)
		{
			return;
		}
		if (clip != null && source != null)
		{
			source.Stop();
			source.clip = clip;
			source.loop = loop;
			source.Play();
		}
	}

	public void StopSource(AudioSource source)
	{
		if (source != null)
		{
			source.Stop();
			if (source.clip != null)
			{
				// Clips outside the static index were created by CreateClip, so they are destroyed
				// here; their queued entries go first so Update cannot play a destroyed clip.
				if (!IsStaticClip(source.clip))
				{
					RemoveWaitingClipForSouce(source);
					Object.Destroy(source.clip);
				}
				source.clip = null;
			}
		}
	}

	void Stop()
	{
		StopSource(audioSource_);
	}

	public void StopMusic ()
	{
		StopSource (m_musicSource);
	}

	/// <summary>
	/// Returns null when sound is off or the name is empty; an unknown name throws from GetSound; a
	/// clip that is still loading is queued and returned anyway.
	/// </summary>
	public AudioClip PlayStatic(string sound, bool loop)   
	{
		if (!PersistentService.Data.SoundEnabled)
		{
			return null;
		}
		if (string.IsNullOrEmpty(sound))
		{
			return null;
		}
		var clip = GetSound(sound);		
		if (clip)
		{
			if (clip.isReadyToPlay)
			{
				playClip(audioSource_, clip, loop);
			}
			else
			{
				var clipData = new ClipData();
				clipData.clip = clip;
				clipData.loop = loop;
				clipData.source = audioSource_;
				clipData.waitTime = 0f;
				waitClips_.Add(clipData);
			}
		}
		return clip;
	}

	/// <summary>
	/// The first matching extension in the order ogg, mp3, wav picks the type, so "a.ogg.mp3" gives
	/// OGGVORBIS; the clip is named after the path for the timeout warning.
	/// </summary>
	AudioClip CreateClip (string filePath, bool streamimg) 
	{
		WWW www = new WWW (filePath);
		UnityEngine.AudioType type = AudioType.UNKNOWN;
		if (filePath.Contains(".ogg")) {
			type = AudioType.OGGVORBIS;
		} else if (filePath.Contains(".mp3")) {
			type = AudioType.MPEG;
		}
		else if(filePath.Contains(".wav")) {
			type = AudioType.WAV;
		}
		AudioClip clip = www.GetAudioClip(false, streamimg, type);
		if(clip != null) {
		    clip.name = filePath;
		}
		return clip;
	}

	/// <summary>
	/// Plays once the asset manager has loaded the file, so sound-enabled is only checked at call
	/// time; synchronous exceptions are logged.
	/// </summary>
	public void PlayUrlWithSource(AudioSource source, string url, bool loop, bool stream)
	{
		try
		{
			if (!PersistentService.Data.SoundEnabled)
			{
				return;
			}
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			var handle = AssetManager.Get<AudioPath>(url);
			if (handle != null)
			{
				handle.LazyCallOnAssetLoaded((AudioPath filePath) => {
					var clip = CreateClip(filePath.Path, stream);
					if (clip.isReadyToPlay)
						playClip(source, clip, loop);
					else {
						var data = new ClipData();
						data.clip = clip;
						data.loop = loop;
						data.source = source;
						waitClips_.Add(data);
					}
				});
			}
		}
		catch (Exception ex)
		{
			Log.Exception(ex);
		}
	}

	/// <summary>
	/// Effects source, no looping, no streaming.
	/// </summary>
	public void PlayUrl(string url)
	{
		PlayUrlWithSource(audioSource_, url, false, false);
	}

	/// <summary>
	/// Exposed to JsTree as "playSound"; a code missing from the data context is logged, not
	/// thrown.
	/// </summary>
	[JsTreeMethod("playSound")]
	public void PlaySoundByCode(string code)
	{
		if (!PersistentService.Data.SoundEnabled)
		{
			return;
		}
		if (String.IsNullOrEmpty(code))
		{
			return;
		}
		if (DataContext.sounds.ContainsKey(code))
		{
			var url = DataContext.sounds[code].url;
			PlayUrl(url);
		}
		else
		{
			Log.Error("No sound by code {0}", code);
		}
	}

	/// <summary>
	/// Music streams on the music source; a null code returns silently, while an empty one reaches
	/// the lookup.
	/// </summary>
	public void PlayMusicByCode(string code, bool loop) 
	{
		loop = false;
		if (code == null) {
			return;
		}
		if (!PersistentService.Data.SoundEnabled)
		{
			return;
		}
		if (DataContext.sounds.ContainsKey(code))
		{
			string url = DataContext.sounds[code].url;
			PlayUrlWithSource(m_musicSource, url, loop, true);
		}
		else
		{
			Log.Error("No sound by code {0}", code);
		}
	}

	/// <summary>
	/// The index advances only when nothing is removed, because Remove shifts the following entries
	/// down.
	/// </summary>
	void RemoveWaitingClipForSouce(AudioSource source)
	{
		int i = 0;
		while (i < waitClips_.Count) {
			var clip = waitClips_[i];
			if (clip.source == source || clip.clip == source.clip) {
				waitClips_.Remove(clip);
			} else {
				++i;
			}
		}
	}

	/// <summary>
	/// Each entry adds the frame time to its wait; it plays once ready, or is dropped with a
	/// warning after more than 20 seconds, e.g. 19.99 + 0.02 = 20.01.
	/// </summary>
	private void Update()
	{
		int i = 0;
		while (i < waitClips_.Count) {
			var clip = waitClips_[i];
			clip.waitTime += Time.deltaTime;

			if (clip.clip.isReadyToPlay || clip.waitTime > 20f) {
				if (clip.clip.isReadyToPlay) {
					playClip(clip.source, clip.clip, clip.loop);
				} else {
					Log.Warning("Unable to start [{0}] audio clip, timeout reached", clip.clip.name);
				}
				waitClips_.Remove(clip);
			} else {
				++i;
			}
		}  
	}
}
