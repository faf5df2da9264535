/*
 * Runs a branching NPC conversation between a left portrait, the current player character, and a
 * right portrait for other speakers. Setting Dialog jumps to the level-1 phrase. Setting
 * CurrentPhrase rebuilds the answer buttons, shows the speaker's emote and speech bubble, and
 * records the phrase level. Answer buttons publish AnsweredEvent and run script impacts, which
 * move the conversation on by setting a new phrase. EndDialog publishes completion, clears the
 * view and unloads unused assets. Script-side code reaches it through the JsTree-exposed methods
 * and the resource methods.
 */
using System;
using System.Linq;
using TalriTec.Extensions;
using TalriTec.Infrastructure;
using TalriTec.Interactive;
using TalriTec.JsTree;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TalriTec.EventModel;

using Object = UnityEngine.Object;

/// <summary>
/// Published with the chosen answer each time the player picks one.
/// </summary>
public class AnsweredEvent: CompositeEvent<DialogAnswers>
{
	
}

namespace Zallanex.ViewModels
{
    [JsTreeClass("impact")]
    public class DialogViewModel : GuiWidgetViewModel, IResourceOrigin, IDialog
    {
		public const string characterPortraitPrefab = "_prefabs/CharacterPortrait";

		public VerticalLayoutGroup answers;

		public GameObject leftCharacterBase;

		public GameObject rightCharacterBase;

		public BubbleZoneViewModel bubbleZone;

		public Button backButton;

		private CharacterViewModel leftCharacter;

		private CharacterViewModel rightCharacter;

		private Dialogs dialog_;

		private DialogNpcPhrases currentPhrase_;

		private int level_;

		[Inject]
		private MhlAmfTestDataContext DataContext_ { get; set; }
		
		[Inject]
		private IFloatersService FloatersService_ { get; set; }

		[Inject]
		private IGameLogic GameLogicService_ { get; set; }
		
		/// <summary>
		/// Assigning the same dialog does nothing, and assigning null only clears it. Otherwise the
		/// view moves to level 1 before the init impact runs and DialogStartedEvent is published.
		/// </summary>
		public Dialogs Dialog
		{
			get
			{
				return dialog_;
			}
		    set
		    {
                if (dialog_ == value)
                {
                    return;
                }
				dialog_ = value;
				if (dialog_ == null)
				{
					return;
				}
				GoToDialogLevel(1);
				dialog_.initImpact.InvokeIfSet(this);
				EventAggregator.GetEvent<DialogStartedEvent>().Publish(new DialogStartedEventArgs() {Dialog = dialog_});
			}
		}

		public DialogNpcPhrases CurrentPhrase
		{
			get
			{
				return currentPhrase_;
			}
			// A speaker other than the left character's actor goes to the right portrait. When the
			// left actor speaks, the right portrait is hidden. Answers are rebuilt before the
			// portraits change.
			set
			{
				if (currentPhrase_ == value)
				{
					return;
				}
				currentPhrase_ = value;
				if (currentPhrase_ == null)
				{
					return;
				}
				UpdateAnswers_(CurrentPhrase);
				if (CurrentPhrase.Actor.id != leftCharacter.Actor.id)
				{
					rightCharacter.SetActorAndEmote(currentPhrase_.Actor, currentPhrase_.EmoteType);
					CreateBubble(BubbleDirection.Right, currentPhrase_.script);
				}
				else
				{
					leftCharacter.SetActorAndEmote(currentPhrase_.Actor, currentPhrase_.EmoteType);
					CreateBubble(BubbleDirection.Left, currentPhrase_.script);
					rightCharacter.Enabled = false;
				}
				Level = currentPhrase_.level;
			}
		}

		public int Level
		{
			get
			{
				return level_;
			}
			set
			{
				if (level_ == value)
				{
					return;
				}
				level_ = value;
			}
		}

		protected override void OnPostAwake()
		{
			// Each portrait is instantiated from the same prefab; the right one is mirrored.
			leftCharacter = (Instantiate(Resources.Load(characterPortraitPrefab)) as GameObject).GetComponent<CharacterViewModel>();
			leftCharacter.transform.SetParent(leftCharacterBase.transform, false);
			leftCharacter.CallPostAwake();

			// The portrait is hidden when another window opens and the GUI holds no windows apart
			// from that one and this dialog.
			EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe(a =>
			{
				if (leftCharacter != null && ! transform.GetComponentInParent<GuiViewModel>().windows.Any(w => w != a.Window && w != this) && a.Window != this)
				{
					leftCharacter.gameObject.SetActive(false);
				}
			});
			// The portrait reappears when a window closes and nothing besides that window and this
			// dialog remains.
			EventAggregator.GetEvent<WindowClosedEvent>().Subscribe(a =>
			{
				if (leftCharacter != null && ! transform.GetComponentInParent<GuiViewModel>().windows.Any(w => w != a.Window && w != this))
				{
					leftCharacter.gameObject.SetActive(true);
				}
			});
			
			rightCharacter = (Instantiate(Resources.Load(characterPortraitPrefab)) as GameObject).GetComponent<CharacterViewModel>();
			rightCharacter.transform.SetParent(rightCharacterBase.transform, false);
			rightCharacter.CallPostAwake();
			rightCharacter.SetFlipX(true);
			
			EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe(a =>
			                                                       	{
			                                                       		if (rightCharacter != null && ! transform.GetComponentInParent<GuiViewModel>().windows.Any(w => w != a.Window && w != this) && a.Window != this)
			                                                       		{
			                                                       			rightCharacter.gameObject.SetActive(false);
			                                                       		}
			                                                       	});
			EventAggregator.GetEvent<WindowClosedEvent>().Subscribe(a =>
			                                                       	{
			                                                       		if (rightCharacter != null && ! transform.GetComponentInParent<GuiViewModel>().windows.Any(w => w != a.Window && w != this))
			                                                       		{
			                                                       			rightCharacter.gameObject.SetActive(true);
			                                                       		}
			                                                       	});
			
			backButton.gameObject.SetActive(false);
			backButton.onClick.AddListener(() => EndDialog());
		}

		private void CreateBubble(BubbleDirection direction, string text)
		{
			bubbleZone.AddBubble(direction, text);
		}

		private void UpdateAnswers_(DialogNpcPhrases currentPhrase)
		{
			// Old answer views are destroyed first; Unity completes Destroy at the end of the
			// frame.
			foreach (AnswerViewModel answerViewModel in answers.GetComponentsInChildren<AnswerViewModel>())
			{
				Destroy(answerViewModel.gameObject);
			}
			// A null phrase clears both portraits and leaves no answers.
			if (currentPhrase == null)
			{
				leftCharacter.Cleanup();
				rightCharacter.Cleanup();
				return;
			}
			if (currentPhrase.DialogAnswersDialogPhrase.Count != 0)
			{
				// Answers are shown in shuffled order.
				foreach (DialogAnswers answer in currentPhrase.DialogAnswersDialogPhrase.Shuffle())
				{
					var view = InitializeAnswer_();
					var command = new DelegateCommand<DialogAnswers>(da =>
					                                                 	{
					                                                 		// The player's side emotes and speaks the answer
					                                                 		// first, then AnsweredEvent is published. The
					                                                 		// answer's impact runs next and the phrase's
					                                                 		// nextPhrase runs last.
					                                                 		leftCharacter.SetActorAndEmote(leftCharacter.Actor, da.EmoteType);
																			CreateBubble(BubbleDirection.Left, da.script);
					                                                 		EventAggregator.GetEvent<AnsweredEvent>().Publish(da);
					                                                 		da.impact.InvokeIfSet(this);
					                                                 		CurrentPhrase.nextPhrase.InvokeIfSet(this);
					                                                 	});
					view.Initialize(command, answer);
				}
			}
			else
			{
				var view = InitializeAnswer_();
				var command = new DelegateCommand(() =>
				                                  	{
				                                  		CurrentPhrase.nextPhrase.InvokeIfSet(this);
				                                  	});
				if (CurrentPhrase.Actor.id == leftCharacter.Actor.id)
				{
					view.Initialize(command, MhlUtils.Translate("Дальше..."));
				}
				else
				{
					view.Initialize(command, MhlUtils.Translate("Завершить диалог"));
				}
			}
			backButton.gameObject.SetActive(currentPhrase.showBack);
		}

		private AnswerViewModel InitializeAnswer_()
		{
			var view = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassDialogAnswer, AnswerViewModel>(answers.transform);
			return view;
		}

		public void StartDialog(Dialogs dialog)
		{
			Actors currentCharacter = GameLogicService_.CurrentPlayerCharacter.Actor;
			// The player's portrait starts with the first emote whose type code is 1; First throws
			// if there is none.
			ActorEmotes emote = currentCharacter.ActorEmotesActor.Where(e => e.emoteTypeCode == 1).First();
			leftCharacter.SetActorAndEmote(currentCharacter, emote);
			
			// Portrait setup must come first, because setting Dialog shows the first phrase and
			// compares speakers with the left actor.
			Dialog = dialog;
			System.Log.Info("Starting dialog [{0}] - {1}, ", dialog.id, dialog.title);
		}


		[JsTreeMethod("goToDialogLevel")]
		public void GoToDialogLevel(int i)
		{
			// Picks the first phrase of the current dialog at that level; First throws when no
			// phrase has it.
			CurrentPhrase = Dialog.DialogNpcPhrasesDialog.Where(p => ((int?) p.level) == i).First();
		}

		[JsTreeMethod("goToPhrase")]
		public void GoToPhrase(int id)
		{
			// Looks the phrase up by id in the data context, independent of the current dialog.
			CurrentPhrase = DataContext_.dialogNpcPhrases[id];
		}

		[JsTreeMethod("endDialog")]
		public void EndDialog()
		{
			// Published before Dialog is cleared so handlers receive the ending dialog.
			EventAggregator.GetEvent<DialogCompleteEvent>().Publish(new DialogCompleteEventArgs(Dialog));
			UpdateAnswers_(null);
			Dialog = null;

			leftCharacter.Cleanup();
			rightCharacter.Cleanup();
			GC.Collect();
			Resources.UnloadUnusedAssets();
		}

		/// <summary>
		/// Reduces the stat and shows a spent floater at the left portrait with the negated amount.
		/// </summary>
		public void SpendResource(string statCode, int amount)
		{
			var stat = GameLogicService_.GetStatistic(statCode);
			stat.Value -= amount;
			FloatersService_.CreateResourceSpent(leftCharacter.transform.position, stat.Statistic, -amount);
		}

		/// <summary>
		/// Increases the stat and shows a reward floater at the right portrait.
		/// </summary>
		public void DropLoot(string statCode, int amount)
		{
			var stat = GameLogicService_.GetStatistic(statCode);
			stat.Value += amount;
			FloatersService_.CreateRewardDrop(rightCharacter.transform.position, stat.Statistic, amount);
		}
    }
}
