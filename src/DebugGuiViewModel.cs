/*
 * Hosts the debug menu, which opens or closes each time a ToggleDebugMenuEvent is published. Its
 * pages are shown one at a time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using Zallanex.ViewModels;

public class DebugGuiViewModel : GuiWidgetViewModel
{
	public List<GameObject> pages;

	public DebugGuiViewModel()
	{}

	protected override void OnAwake()
	{
		// When runtime debugging tools are off, the menu object is destroyed before it subscribes
		// to anything.
		if( !MhlUtils.ShowRuntimeDebuggingTools ){
			Destroy(this.gameObject);
			return;
		}
		EventAggregator.GetEvent<Zallanex.Events.ToggleDebugMenuEvent>().Subscribe( Toggle );
		ShowPage(0);
	}

	public void Toggle()
	{
		if( IsOpen){
			Close();
		}else{
			Open();
		}
	}

	public void ShowPage(int index)
	{
		// An index outside the list hides every page.
		for (int i = 0; i < pages.Count; i++){
			pages[i].SetActive( index == i );
		}
	}
}
