/*
 * Drives the progress bar of a dialog minigame. Initialize styles the bar from the dialog type and
 * places a divider marker for each progress level. It then subscribes to answer and
 * dialog-complete events. Each AnsweredEvent adds the answer's points, clamps the total at zero
 * and tweens the bar's fill toward points divided by targetPoint. While the tween runs, each
 * divider the fill has reached is hidden. When the dialog completes, the end of the minigame is
 * announced with success meaning the points reached targetPoint. A callback is attached that then
 * publishes the dialog-minigame result.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using Services.GUIGenClass.Prefabs;


namespace Zallanex.ViewModels
{
    public class DialogMiniGameViewModel : TalriTec.Mvvm.ViewModelBase
    {
        /// <summary>
        /// Sprite name patterns filled with the dialog type code.
        /// </summary>
        private const string backgroundString = "dialog_bar_{0}_empty_hd";

        private const string progressString = "dialog_bar_{0}_full_hd";

        private const string frameString = "dialog_bar_{0}_frame_hd";

	    public Image background;
		
	    public Image progress;
		
	    public Image frame;
		
		public RectTransform support;
		
		public GameObject game;

		/// <summary>
		/// Accumulated answer points; never below zero.
		/// </summary>
		private int currentPoint_;
		
		private List<DividerDialogViewModel> dividers_;

		private Minigames minigame_;
		
		private DialogTemplates dialogTemplate_;

	    [Inject]
	    private IGameLogic GameLogicService_ { get; set; }
		
		[Inject]
	    private IFloatersService FloatersService_ { get; set; }
		
		[Inject]
	    private ISpriteManager SpriteManager_ { get; set; }

		public void Initialize(DialogTemplates dialogTemplate, Minigames minigame)
		{
			minigame_ = minigame;
			dialogTemplate_ = dialogTemplate;

			game.gameObject.SetActive(true);

			SetAppearance_(dialogTemplate_);

			var dividers = dialogTemplate_.progressLevels.Values;
			dividers_ = new List<DividerDialogViewModel>();
			// Levels above targetPoint are logged and skipped rather than placed beyond the bar.
			foreach (int divider in dividers)
			{
				if (divider > dialogTemplate_.targetPoint)
				{
					Logger.AddRecord(string.Format("DialogTemplate [{0}] incorect, level point{1} > target point{2}", dialogTemplate_.id, divider, dialogTemplate_.targetPoint), Logger.LoggerLevel.WARNING);
					continue;
				}
				var view = GenClassTextPrefab.CreateIn<GenClassDialogDivider, DividerDialogViewModel>(support);
				// The marker's x position is proportional to its level, e.g. a 300-wide support
				// with targetPoint 10 and level 4 gives 30 per point, x = 120 and Level 0.4.
				var totalWidth = support.rect.width ;
				var pointWidth = totalWidth / dialogTemplate_.targetPoint;
				float x = pointWidth * divider;
				view.RectTransform.localPosition = new Vector3(x, 0);
				view.Level = (float)divider / (float)dialogTemplate_.targetPoint;
				dividers_.Add(view);
			}

			AddSubscription(EventAggregator.GetEvent<AnsweredEvent>().Subscribe(AnsweredHandle_));
			
			AddSubscription(EventAggregator.GetEvent<DialogCompleteEvent>().Subscribe(DialogCompleteHandle_));
		}

		private void AnsweredHandle_(DialogAnswers obj)
		{  
			currentPoint_ += obj.points;
			if (currentPoint_ < 0)
			{
				currentPoint_ = 0;
			}
			var fillAmount = (float) currentPoint_ / (float) dialogTemplate_.targetPoint;
			// The fill animates over one second, and OnTweenerUpdate_ is called on every tween
			// step.
			HOTween.To(progress, 1f, new TweenParms().NewProp("fillAmount", fillAmount).OnUpdate(OnTweenerUpdate_));

		}
		
		private void DialogCompleteHandle_(DialogCompleteEventArgs obj)
		{
			Action callback = () =>
			{
				// Success is evaluated when the callback runs, using the points at that moment.
				EventAggregator.GetEvent<DialogMinigameCompleteEvent>().Publish(new DialogMinigameCompleteEventArgs(minigame_, currentPoint_ >= dialogTemplate_.targetPoint));
			};
			EventAggregator.GetEvent<EndOfMinigameEvent>().Publish(new EndOfMinigameEventArgs(minigame_, currentPoint_ >= dialogTemplate_.targetPoint, callback));
		}

		private void SetAppearance_(DialogTemplates dialogTemplate)
		{
			// If the type-specific sprites cannot be obtained, the bar falls back to the
			// work-style empty and full sprites.
			try {
				background.sprite = SpriteManager_.GetSprite(string.Format(backgroundString, dialogTemplate.Type.code));
				progress.sprite = SpriteManager_.GetSprite(string.Format(progressString, dialogTemplate.Type.code));
			} catch {
				background.sprite = SpriteManager_.GetSprite(MainGuiHdAtlas.DialogBarWorkEmptyHd);
				progress.sprite = SpriteManager_.GetSprite(MainGuiHdAtlas.DialogBarWorkFullHd, true);
			}
			try {
				frame.sprite = SpriteManager_.GetSprite(string.Format(frameString, dialogTemplate.Type.code));
			} catch {
				// keep the frame sprite already assigned on the prefab
			}
		}

		private void OnTweenerUpdate_()
		{
			foreach (var divider in dividers_)
			{
				// Dividers are only ever turned off here, so once passed a marker stays hidden
				// even if the fill later drops.
				if (divider.Enabled && progress.fillAmount >= divider.Level)
				{
					divider.Enabled = false;
				}
			}
		}
    }
}
