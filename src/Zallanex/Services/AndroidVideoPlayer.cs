/*
 * Implements IVideoPlayer by handing a path to Unity's Handheld.PlayFullScreenMovie. Play strips
 * the streaming-assets prefix and raises PlaybackStarted before starting the movie. It then raises
 * PlaybackComplete from a dispatcher task that another posted task posts. The other members are
 * empty or return fixed values: width and height of 1, no texture, no path.
 */
using System;
using TalriTec.Threading;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.Services
{
	public class AndroidVideoPlayer : IDisposable, IVideoPlayer
	{
		[Inject]
		public AndroidVideoPlayer()
		{
			
		}
		public event EventHandler PlaybackComplete;
		public event EventHandler PlaybackStarted;

		public void PlayLocal(string path)
		{
			Play(MhlUtils.FixLocalAssetPath(path));
		}

		public void Play(string path)
		{
			string assetPath = Application.streamingAssetsPath + "/";
			// Handheld.PlayFullScreenMovie treats a plain file name as relative to
			// StreamingAssets. Example: "<streamingAssetsPath>/logo.mp4" becomes "logo.mp4".
			if (path.StartsWith(assetPath))
			{
				path = path.Substring(assetPath.Length);
			}
            Debug.Log("play fullscreen: " + path);
            if (PlaybackStarted != null)
            {
                // Raised synchronously with null event args, so subscribers run inside Play before
                // the movie starts.
                PlaybackStarted(this, null);
            }
			Handheld.PlayFullScreenMovie(path, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
			// PlaybackComplete is raised from a task posted by another posted task, not inside
			// Play itself.
			Dispatcher.Current.PostTask(() => 
				Dispatcher.Current.PostTask(() => {
	                if (PlaybackComplete != null)
	                {
	                    PlaybackComplete(this, null);
	                }
				}));
		}

		#region IDisposable implementation

		public void ApplyTexture(RawImage image)
		{

		}

		public void Stop()
		{
		
		}

		public void Pause()
		{
		
		}

		public bool IsPlaying()
		{
			return true;
			
		}

		public bool IsLooping()
		{
			return false;
		}

		public void SetLoop(bool bLoop)
		{
		
		}

		/// <summary>
		/// Width and height are fixed at 1. A caller dividing by the height gets the raw target
		/// height as its scale factor.
		/// </summary>
		public int GetWidth()
		{
			return 1;
		}

		public int GetHeight()
		{
			return 1;
		}

		public float GetDuration()
		{
			return 1.0f;
		}

	    public string GetPath()
	    {
            return null;
	    }

		public Texture GetTexture()
		{
			return null;
		}

		public void Dispose()
		{
			
		}
		#endregion
	}
}
