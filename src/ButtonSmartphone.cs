/*
 * Shows a phone button that queues incoming calls and SMS in persisted data, and shows a call icon
 * with a ringing animation and sound until the player answers. Each IncomingCallEvent is appended
 * to the queue unless the same dialog pair is already in it, and NextCall_ turns the head of the
 * queue into either the ringing state or the default state. In the default state a click publishes
 * ToggleSmartphoneEvent. In the ringing state a click starts the queued dialog and waits for its
 * matching DialogCompleteEvent, then drops the head and moves to the next call. While another
 * window is open the button is hidden and its ring coroutine stops. When that window closes, the
 * button reappears and ringing resumes if a call is still pending.
 */
using System;
using System.Collections;
using TalriTec.Infrastructure;
using TalriTec.Interactive;
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

public class SmartphoneButtonViewModel : GuiWidgetViewModel
{
	#region Bindable properties
	public Image iconCall;
	#endregion
	
	private Button Button                  { get {return content.GetComponent<Button>();} }
	private Animator Animator_             { get {return content.GetComponent<Animator>();} }
	public ICommand  ClickCommand          { get; private set; }
	
	protected override void OnPostAwake ()
	{
		// The icon stays hidden until NextCall_ finds a queued call at start or when a new call
		// arrives.
		iconCall.gameObject.SetActive(false);
		
		// The event is cached so the default click command can publish it without another lookup.
		showEvent_ = EventAggregator.GetEvent<ToggleSmartphoneEvent>();
		
		AddSubscription(EventAggregator.GetEvent<IncomingCallEvent>().Subscribe(OnIncomingCall_));
		AddSubscription(EventAggregator.GetEvent<WindowOpenedEvent> ().Subscribe(args => 
		{ 
			// The phone window itself and windows flagged dontShowSmartphoneWhenClosed leave the
			// button alone.
			if ((args.Window as SmartphoneViewModel) == null && !args.Window.dontShowSmartphoneWhenClosed)
			{
				content.SetActive(false);
				
				// Only the coroutine and animation stop here; ringing_ stays set, so the matching
				// close handler can resume ringing.
				StopAllCoroutines();
				Animator_.Play("smartphoneButton_normal");				
			}
		}, ThreadOption.UIThread));
		
		AddSubscription(EventAggregator.GetEvent<WindowClosedEvent>().Subscribe(args => 
		{ 
			if ((args.Window as SmartphoneViewModel) == null && !args.Window.dontShowSmartphoneWhenClosed)
			{
				content.SetActive(true);
				if (ringing_)
				{
					PlayRingSound();
					StopAllCoroutines();
					StartCoroutine(DoRingsSequence_());
				}
			}
		}, ThreadOption.UIThread));
		
		// HandleClick reads ClickCommand on each click, so the command swapped by ToDefaultState_
		// and ToIncommingCallState_ takes effect without re-registering the listener.
		Button.onClick.AddListener(HandleClick);
	}
	
	////////////////////////////////////////////////
	
	private void ToDefaultState_()
	{
		iconCall.gameObject.SetActive(false);
		
		Calling = false;
		
		ClickCommand = new DelegateCommand(() => 
		{
			showEvent_.Publish();
		});
		
		// Entering the default state empties the whole persisted queue and marks it dirty so the
		// empty queue gets saved.
		IncomingCalls.Clear();
		Persistence.Dirty();
	}
	
	[Inject]
	private IAudioManager AudioManager    { get; set; }

	private void PlayRingSound()
	{
		if (AudioManager != null)
		{
			// m_sms is set by ToIncommingCallState_ before Calling turns true, so the first ring
			// already uses the right sound.
			string sound = m_sms ? "general_sms_ring" : "general_telephone_ring";
			AudioManager.PlaySoundByCode(sound);
		}
	}

	public bool Calling
	{
		get {return ringing_;}
		// Setting true restarts the ring coroutine from scratch with an immediate ring; setting
		// false stops it and resets the animation to normal.
		private set
		{
			ringing_ = value;
			if (ringing_)
			{
				PlayRingSound();
				StopAllCoroutines();
				StartCoroutine(DoRingsSequence_());
			}
			else
			{
				StopAllCoroutines();
				Animator_.Play("smartphoneButton_normal");
			}
		}
	}
	
	[Inject]
	private IPersistenceService Persistence { get; set; }	
	
	[Inject]
	private MhlAmfTestDataContext DataContext       { get; set; }
	
	private System.Collections.Generic.List<CallsData> IncomingCalls
	{
		get {return Persistence.Data.IncomingCalls;}
	}
	
	/// <summary>
	/// Only the head entry is looked at, and a non-zero CallingDialog wins over SmsingDialog. For
	/// example, a head of CallingDialog 0 and SmsingDialog 12 rings as an SMS for dialog 12. A head
	/// with both ids 0 falls to the default state, which clears the entire queue.
	/// </summary>
	private void NextCall_ ()
	{
		if (IncomingCalls.Count > 0)
		{
			CallsData nextCall = IncomingCalls[0]; 
			if (nextCall.CallingDialog != 0)
			{
				Dialogs nextDialog = DataContext.dialogs[nextCall.CallingDialog]; 
				ToIncommingCallState_(nextDialog, false);
			}
			else if (nextCall.SmsingDialog != 0)
			{
				Dialogs nextDialog = DataContext.dialogs[nextCall.SmsingDialog]; 
				ToIncommingCallState_(nextDialog, true);
			}
			else
			{
				ToDefaultState_ ();
			}
		}
		else
		{
			ToDefaultState_ ();
		}
	}
	
	protected override void OnStart ()
	{
		try
		{
			NextCall_ ();
		}
		catch
		{
			// A failed restore is logged with the head call's dialog id, and base.OnStart still
			// runs afterwards.
			Log.Error("Unable to restor phone state to dialog {0}", IncomingCalls[0].CallingDialog);
		}
		base.OnStart ();
	}
	
	public bool Talking { get; private set; }
	
	/// <summary>
	/// The coroutine runs while Calling is true. It re-requests the ringing animation until the
	/// animator reports that state, and replays the ring sound every 2 seconds of unanswered time.
	/// At 60 fps, deltaTime is about 0.0167, so roughly 120 frames pass between rings.
	/// </summary>
	private IEnumerator DoRingsSequence_ ()
	{
		Talking = false;
		
		Animator_.Play("smartphoneButton_ringing");
		
		Boolean animationStarted = false;
		float timeLeft = 2.0f;
		while (Calling)
		{
			if (!animationStarted)
			{
				// Play may not change the reported state in the same frame, so the request is
				// repeated on each pass until layer 0 shows the ringing state.
				if (!Animator_.GetCurrentAnimatorStateInfo(0).IsName("smartphoneButton_ringing"))
				{
					Animator_.Play("smartphoneButton_ringing");
				}
				else
				{
					animationStarted = true;
				}
			}
			
			yield return null;
			
			// While the dialog is running, Calling stays true and the animation keeps going, but
			// the countdown pauses and no ring sound plays.
			if (!Talking)
			{
				timeLeft -= Time.deltaTime;
				if (timeLeft <= 0.0f)
				{
					timeLeft = 2.0f;
					PlayRingSound();
				}
			}
		}
	}
	
	private void ToIncommingCallState_ (Dialogs dialog, bool sms)
	{
		// m_sms must be assigned before Calling, because the Calling setter plays the first ring
		// right away.
		m_sms = sms;
		
		iconCall.gameObject.SetActive(true);
		
		Calling = true;
		
		// The command captures this call's dialog. CanExecute returns false while Talking, so
		// further clicks during the dialog do nothing.
		ClickCommand = new DelegateCommand(() => 
		{
			Talking = true;
			
			currentDialogId_ = dialog.id;
			EventAggregator.GetEvent<DialogStartEvent> ().Publish (new DialogStartEventArgs (dialog));
			
			currentSubscription_ = null;
			// The filter matches only completions for currentDialogId_. The handler drops the head
			// call, advances the queue, then disposes its own token, so each answered call
			// completes at most once.
			currentSubscription_ = EventAggregator.GetEvent<DialogCompleteEvent> ().Subscribe (args => 
			{
				Talking = false;
				
				// The count check keeps RemoveAt from throwing if the queue was already emptied,
				// for instance by ToDefaultState_.
				if (IncomingCalls.Count > 0)
				{
					IncomingCalls.RemoveAt(0);
					NextCall_();
				}
				
				currentSubscription_.Dispose();
				currentSubscription_ = null;
			}, 
			args => {return args.Dialog.id == currentDialogId_;});
		},
		() => {return !Talking;});
	}
	
	/// <summary>
	/// A call counts as a duplicate when both CallingDialog and SmsingDialog match an entry already
	/// queued. A duplicate returns false and leaves the queue unchanged; otherwise the call is
	/// appended and persistence is marked dirty.
	/// </summary>
	private bool AddIncomingCall_(CallsData data)
	{
		Boolean alreadyAdded = false;
		foreach (CallsData old in IncomingCalls)
		{
			if (old.CallingDialog == data.CallingDialog && old.SmsingDialog == data.SmsingDialog)
			{
				alreadyAdded = true;
				break;
			}
		}
	
		if (alreadyAdded)
		{
			return false;
		}
		
		IncomingCalls.Add(data);
		Persistence.Dirty();
		return true;
	}
	
	private void OnIncomingCall_(IncomingCallEventArgs args)
	{
		// Only one of the two ids is set from the event; NextCall_ treats a zero id as absent.
		CallsData callData = new CallsData();
				
		if (args.Sms)
		{
			callData.SmsingDialog = args.Dialog.id;
		}
		else
		{
			callData.CallingDialog = args.Dialog.id;
		}
		
		// A new call only triggers NextCall_ when nothing is ringing, so an active call keeps the
		// button and later calls wait in the queue.
		if (AddIncomingCall_(callData) && !Calling)
		{
			NextCall_();
		}
	}

	private void HandleClick ()
	{
		if (ClickCommand.CanExecute (null))
		{
			ClickCommand.Execute (null);
		}
	}
	
	
	private ToggleSmartphoneEvent showEvent_;
	/// <summary>
	/// Selects the SMS sound over the telephone sound; set per call by ToIncommingCallState_.
	/// </summary>
	private Boolean  m_sms;
	private Boolean  ringing_;
	/// <summary>
	/// Token for the one-shot DialogCompleteEvent subscription of the call being answered.
	/// </summary>
	private TalriTec.EventModel.SubscriptionToken currentSubscription_;
	private int currentDialogId_;
}
