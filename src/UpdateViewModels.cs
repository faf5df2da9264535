/*
 * A widget that offers a client update. On the first playfield load it opens itself if an update
 * is available, and it hides the close button when the update is required. While open it keeps a
 * screen blocker active, and its button opens the store URL from the update manager's client
 * settings.
 */
using System;
using UnityEngine;
using Zallanex.Infrastructure;
using Ninject;
using TalriTec.Infrastructure;
using Zallanex.Services;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;
using Zallanex.Events;
using TalriTec.EventModel;
using TalriTec;
using Zallanex.ViewModels;

public class UpdateViewModel: GuiWidgetViewModel
{
	public GameObject closeButton;

	public GameObject screenBlocker;

	[Inject]
	private IUpdateManager UpdateManager { get; set; }

	public void OnUpdateButton()
	{
		Application.OpenURL(UpdateManager.ClientSettings.urlGooglePlay);	
	}

	protected override bool RequiredCanvasGroup
	{
		get
		{
			return false;
		}
	}

	protected override void OnAwake()
	{
		EventAggregator.GetEvent<PlayfieldLoadedEvent>().Subscribe(OnGameStarted_);
	}

	protected override void OnOpen()
	{
		screenBlocker.SetActive(true);
	}

	protected override void OnClose()
	{
		screenBlocker.SetActive(false);
	}

	private void OnGameStarted_(PlayfieldLoadedEventArgs obj)
	{
		// Unsubscribes first, so this check runs only on the first playfield load.
		EventAggregator.GetEvent<PlayfieldLoadedEvent>().Unsubscribe(OnGameStarted_);
		closeButton.SetActive(!UpdateManager.ClientUpdateRequired);
		if(UpdateManager.ClientUpdateAvailable) Open();
	}
}
