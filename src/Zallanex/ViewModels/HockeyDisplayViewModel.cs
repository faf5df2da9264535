/*
 * Runs the arena scoreboard. The digit image list is split in half: the first half shows the left
 * score, the second half the right, and each half is tinted with its side's colour on awake. The
 * score setters write digit sprites starting from the ones place within their half. PlayVideo
 * plays a file from the precache folder under streaming assets. When playback starts, the display
 * zooms in and receives the video texture; when it completes, the display zooms out, the stored
 * callback gets true, and both handlers are unsubscribed.
 */
using System;
using System.Collections.Generic;
using TalriTec.FancyAmf;
using IO = System.IO;
using Zallanex.Infrastructure;
using Zallanex.Services;
using UnityEngine;
using UnityEngine.UI;
using Ninject;
using TalriTec.Mvvm;

namespace Zallanex.ViewModels
{
    public class HockeyDisplayViewModel : ViewModelBase
    {
        [Inject]
        private IConfig Config { get; set; }

        [Inject]
        private ISpriteManager SpriteManager { get; set; }

        [Inject]
        private IVideoPlayer VideoPlayer { get; set; }

        public Animation displayAnimation;
        public List<Image> digitsLeftToRight;
        public RawImage videoDisplay;
        public Color leftDigitsColor;
        public Color rightDigitsColor;

        private int leftScore_;
        private int rightScore_;

        /// <summary>
        /// Holds the callback for the current video; each PlayVideo call replaces it.
        /// </summary>
        private Action<bool> onComplete_;

        /// <summary>
        /// A format pattern for digit sprite names, filled with a single digit from 0 to 9.
        /// </summary>
        private readonly string digitSpriteName = "number_{0}";

        public int LeftScore
        {
            get { return leftScore_; }
            set
            {
                // An unchanged value returns early, so nothing is redrawn.
                if(value == leftScore_)
                    return;
                leftScore_ = value;
                var score = leftScore_;

                var index = 0;
                // With four digit images, maxDigits is 2 and writing starts at index 1, so 12 puts
                // number_2 at index 1 and number_1 at index 0. Digits beyond the half's width are
                // dropped, and a score of 0 writes no sprite.
                var maxDigits = digitsLeftToRight.Count / 2;
                var digitIndex = maxDigits - 1;
                while(score > 0 && index < maxDigits)
                {
                    var digit = score % 10;
                    var spriteName = string.Format(digitSpriteName, digit);

                    digitsLeftToRight[digitIndex - index++].sprite = SpriteManager[spriteName];

                    score /= 10;
                }
            }
        }



        protected override void OnDestruction()
        {
            // The player is disposed and the reference cleared when this view is destroyed.
            if(VideoPlayer != null)
                VideoPlayer.Dispose();
            VideoPlayer = null;
        }



        public int RightScore
        {
            get { return rightScore_; }
            set
            {
                if(value == rightScore_)
                    return;
                rightScore_ = value;
                var score = rightScore_;
                
                var index = 0;
                var maxDigits = digitsLeftToRight.Count / 2;
                // The right half is written from the last image: with four images, 12 puts
                // number_2 at index 3 and number_1 at index 2.
                var digitIndex = digitsLeftToRight.Count - 1;
                while(score > 0 && index < maxDigits)
                {
                    var digit = score % 10;
                    var spriteName = string.Format(digitSpriteName, digit);
                    Log.Warning(spriteName);
                    digitsLeftToRight[digitIndex - index++].sprite = SpriteManager[spriteName];

                    score /= 10;
                }
            }
        }

        public void PlayVideo(string url)
        {
            PlayVideo(url, null);
        }

        public void PlayVideo(string url, Action<bool> onComplete)
        {
            PlayVideo_(url, onComplete);
        }

        private void OnVideoStarted(object sender, EventArgs args)
        {
            // The zoom and the texture take effect only once playback has actually started, not
            // when it is requested.
            ZoomIn = true;
            VideoPlayer.ApplyTexture(videoDisplay);
        }

        private void OnVideoComplete(object sender, EventArgs args)
        {

            ZoomIn = false;
            if(onComplete_ != null)
                onComplete_(true);
            // Removing the handlers here lets the next PlayVideo subscribe them again without
            // stacking.
            VideoPlayer.PlaybackStarted -= OnVideoStarted;
            VideoPlayer.PlaybackComplete -= OnVideoComplete;
        }

        public string PrecachePath
        {
            get
            {
                return IO.Path.Combine(Application.streamingAssetsPath, "precache");
            }
        }

        private void PlayVideo_(string url, Action<bool> onComplete)
        {
            onComplete_ = onComplete;
            VideoPlayer.PlaybackStarted += OnVideoStarted;
            VideoPlayer.PlaybackComplete += OnVideoComplete;
            // url is a path relative to the precache folder, joined with a forward slash.
            VideoPlayer.PlayLocal(string.Format("{0}/{1}", PrecachePath, url));
        }
        private bool zoomIn_;

        public bool ZoomIn
        {
            get { return zoomIn_; }
            set
            {
                if(value == zoomIn_)
                    return;
                zoomIn_ = value;
                if(animation.isPlaying)
                    animation.Stop();
                if(zoomIn_)
                {
                    displayAnimation["ZoomInDisplay"].speed = 1;
                    displayAnimation.Play();
                }
                else
                {
                    var state = displayAnimation["ZoomInDisplay"];
                    // Zooming out plays the zoom-in clip backwards: speed -1, starting from its
                    // last frame.
                    state.speed = -1;
                    state.time = state.length;
                    displayAnimation.Play("ZoomInDisplay");
                }
            }
        }

        private void UpdateDigitsColors_()
        {
            var maxDigits = digitsLeftToRight.Count / 2;

            for (int i = 0; i < digitsLeftToRight.Count; i++)
            {
                // With four images, indices 0 and 1 take leftDigitsColor and indices 2 and 3 take
                // rightDigitsColor.
                digitsLeftToRight[i].color = i < maxDigits ? leftDigitsColor : rightDigitsColor;
            }
        }

        protected override void OnAwake()
        {
            UpdateDigitsColors_();
        }
    }
}
