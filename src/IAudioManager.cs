using UnityEngine;

/// <summary>
/// Playback for one-shot sounds by code or preset, music, and URL or AudioSource streams.
/// </summary>
public interface IAudioManager
{
  void StopSource(AudioSource source);
  void PlayUrlWithSource(AudioSource source, string url, bool loop, bool stream = false);
  /// <summary>Call SoundService which calls audioManager on launch</summary>
  void PlaySoundByCode(string code);
  /// <summary>Loads clip from presets and plays it as SFX</summary>
  AudioClip PlayStatic(string sound, bool loop = false);
  void PlayUrl(string url);
  void SetSoundEnabled(bool enabled);
  void PlayMusicByCode(string code, bool loop = true);
  void StopMusic();
}
