/*
 * Manages Android local notifications for the game. On start it cancels every pending
 * notification. Whenever the app pauses after scene data is ready, it clears the schedule again
 * and queues a return-to-game reminder, plus an energy reminder if energy needs more than a minute
 * to refill. OnAwake subscribes to LoadSceneTriggerDataReadyEvent, which sets the readiness flag;
 * before that event, pauses are only logged. Texts and delays come from the data context's push
 * notification table, and every notification goes through ScheduleNotification.
 */
using System;
using TalriTec.EventModel;
using TalriTec.FancyAmf;
using Zallanex;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Utils;
using Ninject;
using UnityEngine;
using TalriTec.Mvvm;

public class GameLocalNotifications : ViewModelBase
{		
	[Inject]
	private ZallanexAmfTestDataContext DataContext { get; set; }

	[Inject]
	private IGameLogic GameLogic { get; set; }

    [Inject]
    private IPersistenceService PersistenceService { get; set; }

	/// <summary>
	/// Stays false until LoadSceneTriggerDataReadyEvent arrives; while it is false,
	/// OnApplicationPause schedules nothing.
	/// </summary>
	private bool m_dataReady;

	#region Initialization
	protected override void OnAwake()
	{
		base.OnAwake();

		// subscribe for events
		var eventAggregator = NiftyInsert.Get<IEventAggregator>();
		eventAggregator.GetEvent<LoadSceneTriggerDataReadyEvent>().Subscribe(OnDataReady);
	}

	private void OnDataReady()
	{
		m_dataReady = true;
	}

	protected override void OnStart()
	{
		Debug.Log("GameLocalNotifications::OnStart");
		
		RegisterForLocalNotification();
		// Cancelling on start drops any notifications left from an earlier pause, since the player
		// is back in the game.
		ClearAndCancelAllNotifications();
	}
	#endregion

	#region Integration with OS
	public void RegisterForLocalNotification()
	{
		Log.Info("GameLocalNotifications::RegisterForLocalNotification");
	}

	public void ClearAndCancelAllNotifications()
	{
		Log.Info("GameLocalNotifications::ClearAndCancelAllNotifications clean all old notification");
		
		AndroidNotificationManager.instance.CancelAllLocalNotifications();
	}

	/// <summary>
	/// Builds a notification with a fixed title, the given text and the bundled icon and sound
	/// names, due after the given number of seconds; every call passes 0 as the builder's first
	/// argument.
	/// </summary>
	public void ScheduleNotification(string text, int seconds)
	{
		AndroidNotificationBuilder b = new AndroidNotificationBuilder(0, "Molodyozhka", text , seconds);
		b.SetIconName("notification_icon");
		b.SetSoundName("notification_sound");		
		AndroidNotificationManager.instance.ScheduleLocalNotification(b);
	}

	#region push notifications

	/// <summary>
	/// Schedules only when the playGame entry exists; its delay is in seconds and its text is shown
	/// as is.
	/// </summary>
	private void ScheduleNotificationNotPlayXDays()
	{
        if (DataContext.pushNotifications.ContainsKey("playGame"))
		{
			PushNotifications push = null;
            push = DataContext.pushNotifications["playGame"];
			Log.Info("GameLocalNotifications::OnApplicationPause, setup notification for resume to game after " + push.delay + " seconds");			
			ScheduleNotification(push.text, push.delay);
		}
	}

	private void ScheduleNotificationRepeatableQuests()
	{
		int timestamp = TimeHelper.unixTime();
        foreach (var pair in PersistenceService.Data.RepeatableQuests)
		{
			// do not recall this notification if it is already has been called 
			int timeout = pair.Value.EndCooldownUnixtime - timestamp;
			// Each repeatable quest still cooling down gets a notification timed for the end of
			// its cooldown, with the quest title after a fixed prefix. Example: cooldown ends at
			// 1000 and now is 940, so timeout is 60; an end time at or before now gives no
			// notification.
			if (timeout > 0)
			{
				Quests quest = DataContext.quests[pair.Key];
				ScheduleNotification("Доступен квест: " + quest.title, timeout);
			}
		}
	}

	private void ScheduleNotificationEnergy()
	{
		float timeToRestore = GameLogic.GetTimeUntilMaximumEnergy();
		// The first test is implied by the second, so only restore times above 60 seconds schedule
		// anything. Example: 45.0 is skipped; 125.7 gives a notification after 125 seconds, since
		// the cast drops the fraction.
		if (timeToRestore > 0 && timeToRestore > 60 && 
			DataContext.pushNotifications.ContainsKey("energy"))
		{
			PushNotifications push = null;
            push = DataContext.pushNotifications["energy"];			

			Log.Info("GameLocalNotifications::OnApplicationPause, setup notification resume game after " + timeToRestore + " seconds");
			ScheduleNotification(push.text, (int)timeToRestore);
		}			
	}

	#endregion

	#endregion

	#region Events
	public void OnApplicationPause(bool pauseStatus)
	{
		// Any exception is logged and swallowed, so nothing thrown while scheduling leaves the
		// pause callback.
		try
		{
			Debug.Log("GameLocalNotifications::OnApplicationPause m_dataReady = "+ m_dataReady + ", pauseStatus = " + pauseStatus);

			if (m_dataReady)
			{
				// Only the pause transition schedules; a resume (false) does nothing here.
				if (pauseStatus)
				{
					// Clearing first keeps repeated pauses from stacking copies of the same
					// reminders; only the newest set stays scheduled.
					ClearAndCancelAllNotifications();

					ScheduleNotificationNotPlayXDays();
					ScheduleNotificationEnergy();

					Log.Info("GameLocalNotifications::OnApplicationPause end");
				}
			}
		}
		catch (Exception e)
		{
			Log.Error("GameLocalNotifications::OnApplicationPause Error");
			Log.Exception(e);
		}

	}
	#endregion
}
