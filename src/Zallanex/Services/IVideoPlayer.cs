/*
 * Video playback contract: play a local path or a URL, stop, pause, and set or query looping. It
 * reports width, height, duration, path and texture, and applies its texture to a RawImage. It
 * raises PlaybackStarted and PlaybackComplete and is disposable.
 */
using System;
using UnityEngine;
using TalriTec.Runtime;
using Zallanex;
using Zallanex.Services;
using UnityEngine.UI;

namespace Zallanex.Services
{
    public interface IVideoPlayer : IDisposable
    {
        event EventHandler PlaybackComplete;
        event EventHandler PlaybackStarted;
        void ApplyTexture(RawImage image);

        void PlayLocal(string strPath);

        void Play(string url);

        void Stop();

        void Pause();

        bool IsPlaying();

        bool IsLooping();

        void SetLoop(bool bLoop);

        int GetWidth();

        int GetHeight();

        float GetDuration();

        string GetPath();

        Texture GetTexture();

    }
}
