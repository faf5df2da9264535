/*
 * Loading splash that shows a random hint, a progress bar and, with debugging tools on, an
 * elapsed-time counter. BeginLoading shows it and can start a coroutine that fakes progress.
 * UpdateProgress adds real increments to the same counter, and Hide resets the counter and stops
 * the coroutine. The first Hide in the process publishes InitialLoadingCompleteEvent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TalriTec;
using TalriTec.Threading;
using Zallanex.Events;
using Zallanex.ViewModels.World;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{
    public class SplashScreenViewModel : TalriTec.Mvvm.ViewModelBase, ISplashScreen
    {
		public GameObject content;
		public Slider progressBar;
		public Text progressTitle;
		public Text debugTimer;
		public Text hints;
		
		public Stopwatch debugStopwatch_;		
		/// <summary>
		/// When set, the next BeginLoading does not start a new stopwatch and clears the flag
		/// instead.
		/// </summary>
		public static bool cleverUpdateHack = false;

		public bool Visible { get { return content.activeInHierarchy ; } set { content.SetActive( value );}}
		public bool ProgressVisible { get { return progressBar.gameObject.activeInHierarchy; } set { progressBar.gameObject.SetActive( value ); } }
		public string Title { get { return progressTitle.text; } set { progressTitle.text = value; } }
		public GameObject ProgressBarGo;

		private Zallanex.Models.SplashscreenQuotes quotes;

		/// <summary>
		/// Static, so only the first Hide in the process publishes the initial-loading event.
		/// </summary>
		static bool firstLoadComplete_ = true;
		
		List<Zallanex.DataLayer.GeneratedAmf.Hints> hints_ = null;

		bool showLoadingTime
		{
			get
			{
				return MhlUtils.ShowRuntimeDebuggingTools;
			}
		}

		/// <summary>
		/// Until hints are loaded, subscribes to DataReadyEvent to read them from the data context
		/// and show one; later calls pick a random hint from the cached list. Integer Random.Range
		/// excludes its upper bound, so the index stays valid, and an empty list leaves the text
		/// unchanged.
		/// </summary>
		void SetHint()
		{
            if (hints_ == null)
            {
                EventAggregator.GetEvent<DataReadyEvent>().Subscribe(() =>
                {
                    var context = Infrastructure.NiftyInsert.Get<DataLayer.GeneratedAmf.ZallanexAmfTestDataContext>();
                    hints_ = context.hints.Values.ToList();
                    if (hints_.Count == 0) return;
                    var id = UnityEngine.Random.Range(0, hints_.Count);
                    this.hints.text = hints_[id].hint;
                });
                return;
            }
            if (hints_.Count == 0) return;
			var idd = UnityEngine.Random.Range(0, hints_.Count);
			this.hints.text = hints_[idd].hint;
		}


		float totalProgress_;
		float currentProgress_;
		public float CurrentProgress
		{
			get {return currentProgress_; }
			set
			{
				// While progress is faked, values are capped at 90% of the total, so the bar
				// cannot show full until Hide.
				if (this.pretendAsync_)
				{
					this.currentProgress_ = Mathf.Clamp(value, 0, this.totalProgress_* 0.9f);
				}
				else
				{
					this.currentProgress_ = value;
				}

				if (this.totalProgress_ >= 0) this.progressBar.value = this.currentProgress_ / this.totalProgress_;
			}
		}
        
        protected override void OnPostAwake()
        {
            quotes = new Models.SplashscreenQuotes();
            debugTimer.gameObject.SetActive(this.showLoadingTime);
			SetHint();
			this.Visible = false;
			this.ProgressVisible = false;
		}

        void FixedUpdate()
        {
            if (Visible && showLoadingTime && debugStopwatch_ != null)
            {
                debugTimer.text = string.Format("Loading time {0:0.00} sec", debugStopwatch_.ElapsedMilliseconds / 1000.0f);
            }
        }

		public void Hide()
		{
			Log.Info("Hide splash screen");
			if (firstLoadComplete_)
			{
				Log.Info ("Initial loding complete publish");
				firstLoadComplete_ = false;
				EventAggregator.GetEvent<InitialLoadingCompleteEvent>().Publish();
			}

			CurrentProgress = 0f;
			debugStopwatch_ = null;
			Visible = false;
			ProgressVisible = false;
			StopAllCoroutines();
		}
		
		bool pretendAsync_;

		public void BeginLoading(float loadingTotal, World.PlayfieldStateType type, bool pretendAsync = true)
		{
			// A faked load already under way is not restarted; a call without pretendAsync goes
			// ahead every time.
			if (CurrentProgress != 0f && pretendAsync) return;

			SetHint();

			Title = string.Empty;
			MarketingSDKProxy.AdvertisingEnabled = false;

			this.pretendAsync_ = pretendAsync;
			if (pretendAsync_)
			{
				StartCoroutine(PretendToLoadAsynchronously());
			}

			if (showLoadingTime && !cleverUpdateHack)
			{
				debugStopwatch_ = Stopwatch.StartNew();
			}
			else
			{
				cleverUpdateHack = false;
			}
			CurrentProgress = 0f;
			totalProgress_ = loadingTotal;
			ProgressVisible = true;
            
			// Refreshes the timer text right away instead of waiting for the next physics step.
			FixedUpdate();

			if (!Visible)
			{
				Visible = true;
			}
		}

		public void UpdateProgress(float currentProgress)
		{
			CurrentProgress += currentProgress;
		}

		/// <summary>
		/// Each frame adds 1% to 10% of the amount still left until 85% of the total is reached, so
		/// the steps shrink as the bar fills; with total 100 and current 60, a factor of 0.05 adds
		/// 2.
		/// </summary>
		public IEnumerator PretendToLoadAsynchronously()
		{
			CurrentProgress = 0;

			while (CurrentProgress < this.totalProgress_*0.85f)
			{
				var left = this.totalProgress_ - this.CurrentProgress;
				var delta = left * UnityEngine.Random.Range(0.01f, 0.1f);

				this.UpdateProgress(delta);

				yield return null;
			}
		}

		public bool IsComplete
		{
			get
			{
				// Exact float comparison; while progress is faked, the 90% cap keeps this false
				// for any positive total.
				return this.CurrentProgress == this.totalProgress_ ? true : false;
			}
		}
    }
}
