/*
 * Shows or hides this GameObject whenever a ToggleTopBarEvent is published, using the event's bool
 * as the active state; the subscription is made in OnAwake.
 */
using UnityEngine;
using System;
using TalriTec.Mvvm;
using TalriTec.EventModel;
using Zallanex.Events;
using TalriTec;
using Zallanex.Infrastructure;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;

public class TogglerTopbarViewModel : ViewModelBase
{
	protected override bool RequiredCanvasGroup 
	{
		get 
		{
			return false;
		}
	}
	
	protected override void OnAwake()
	{
		EventAggregator.GetEvent<ToggleTopBarEvent>().Subscribe(ToggleHandler_);
	}

	private void ToggleHandler_(bool obj)
	{
		gameObject.SetActive(obj);
	}
}
