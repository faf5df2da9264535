/*
 * Plays the logo.mp4 file from streaming assets through an AndroidVideoPlayer and announces when
 * it ends. OnStart finds the video layer and preview images, builds the path and subscribes to the
 * player's started and complete events. A coroutine waits two frames and then calls Play. A click
 * or the complete event goes through StopPlaying_, which tears down the player and the video layer
 * and publishes PlayingLogoVideoCompleted. The preview hides only after two HidePreview calls, one
 * from the coroutine and one from the started handler.
 */
using System;
using System.Collections;
using TalriTec.EventModel;
using TalriTec.Mvvm;
using TalriTec.Utils;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Services;
using UnityEngine;
using UnityEngine.UI;

public class PlayFullScreenVideo : ViewModelBase
{
	private RawImage videoPreview_;
	private RawImage videoLayer_;
    private IVideoPlayer player_;
    private string logoPath_;
    public bool palyVideoInEditor = false;
    /// <summary>
    /// Counts HidePreview calls. The preview is hidden when the count reaches exactly 2, and any
    /// later call does nothing.
    /// </summary>
    private int destroyRequestCount;
    private DebugTimer timer;

    protected override void OnStart ()
    {
        destroyRequestCount = 0;
		videoLayer_ = gameObject.FindChild("videoLayer").GetComponent<RawImage>();
		videoPreview_ = gameObject.FindChild("videoPreview").GetComponent<RawImage>();
		//init logoVideo player
	    Debug.Log("streaming assets path: " + Application.streamingAssetsPath);
	    logoPath_ = string.Format("{0}/logo.mp4", Application.streamingAssetsPath);
        player_ = new AndroidVideoPlayer();
        timer = new DebugTimer("Play video " + logoPath_, true);
        player_.PlaybackComplete += HandlePlaybackComplete_;
        player_.PlaybackStarted += HandlePlaybackStarted_;

        if (palyVideoInEditor)
	    {
            StartVideo();
	    }
        else
        {
            StartVideo();
        }
    }

    private void StartVideo()
    {
        // A click ends playback early through the same teardown path as normal completion.
        Click += (sender, e) =>
        {
            StopPlaying_();
        };
        StartCoroutine(StartupCoroutine_());
  
    }

    private void HidePreview()
    {
        destroyRequestCount++;
        if (destroyRequestCount == 2)
        {
            videoPreview_.gameObject.SetActive(false); 
        }
    }
    private void ShowPreview()
    {
        videoPreview_.gameObject.SetActive(true); 
    }

    /// <summary>
    /// Yields two frames, then counts the first HidePreview before Play. AndroidVideoPlayer raises
    /// PlaybackStarted inside Play, so the second count follows at once.
    /// </summary>
    private IEnumerator StartupCoroutine_()
    {
        yield return null;
        yield return null;
        Log.Info("HidePreview 2!");
        HidePreview();
        Log.Info("PLay!");
        player_.Play(logoPath_);
    }

    private void HandlePlaybackStarted_(object sender, EventArgs e)
    {
        // Unsubscribes first so the sizing and the preview count run only once per player.
        player_.PlaybackStarted -= HandlePlaybackStarted_;

        player_.ApplyTexture(videoLayer_);

        print("video width: " + player_.GetWidth());
        print("video height: " + player_.GetHeight());
        int height = player_.GetHeight();
        Rect newSizeDelta = GetComponent<RectTransform>().rect;

        // Scales both axes by the same factor, which keeps the layer's aspect ratio. Example:
        // panel height 720 and video height 360 give a coefficient of 2, so a 320x180 sizeDelta
        // becomes 640x360.
        float coef = newSizeDelta.height / height;
        RectTransform rt = videoLayer_.GetComponent<RectTransform>();

        Vector2 vec = rt.sizeDelta;
        vec.x *= coef;
        vec.y *= coef;
        rt.sizeDelta = vec;

        Log.Info("HidePreview 1!");
        HidePreview();
    }
    
    private void HandlePlaybackComplete_(object sender, EventArgs e)
    {
        StopPlaying_();
    }

    private void StopPlaying_()
    {
        // Detaches the complete handler so the player's own completion can't call this teardown
        // again.
        player_.PlaybackComplete -= HandlePlaybackComplete_;
        player_.Stop();
        player_.Dispose();
        videoLayer_.gameObject.SetActive(false);
        // Removes the main camera's AudioListener component as part of teardown.
        Destroy(Camera.main.gameObject.GetComponent<AudioListener>());
        DebugService.LogTime("Done video playback");
	    timer.Stop();

	    IEventAggregator eventAggregator = NiftyInsert.Get<IEventAggregator>();
        eventAggregator.GetEvent<PlayingLogoVideoCompleted>().Publish(new PlayingLogoVideoCompletedArgs());
    }
}
