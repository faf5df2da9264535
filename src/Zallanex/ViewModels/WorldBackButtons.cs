/*
 * Drives the world view's back buttons and a rooms menu. Entering a room rebuilds the menu from
 * the other rooms in that room's location. It then rewires backToLocationOrMenu to open the menu
 * when other rooms exist, or to show the current map otherwise. Opening the widget hides that
 * button and publishes RoomsMenuToggleEvent with IsOpen true; closing reverses both. Map focus
 * changes decide whether backToMap is visible.
 */
using System;
using TalriTec;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;
using Ninject.Util;
using UnityEngine;
using TalriTec.Infrastructure;
using Zallanex.Services;
using UnityEngine.UI;
using TalriTec.Managers;
using Zallanex.Events;
using TalriTec.Mvvm;
using Zallanex.Utils;
using Services.GUIGenClass.Prefabs;

namespace Zallanex.ViewModels
{
	public class WorldBackButtons : GuiWidgetViewModel
	{
		public Button backToLocationOrMenu;
		public Button backToMap;
		public Button backToLocation;
		public Button closeMenu;
		public GameObject roomsMenu;

		protected override void OnPostAwake() 
		{
			EventAggregator.GetEvent<MapLocationFocusChangeEvent>().Subscribe(ShowMapButton);
			EventAggregator.GetEvent<RoomEnteredEvent>().Subscribe(ShowBackToLocationButton);
			
			backToMap.onClick.AddListener(BackToMapHandler);
			closeMenu.onClick.AddListener(Close);
			backToLocation.onClick.AddListener(BackToLocationHandler);
		}
		protected override void OnClose() 
		{
			backToLocationOrMenu.gameObject.SetActive(true);
			EventAggregator.GetEvent<RoomsMenuToggleEvent>().Publish(new RoomsMenuToggleEventArgs() {
				IsOpen = false
			});
		}
		protected override void OnOpen() 
		{
			backToLocationOrMenu.gameObject.SetActive(false);
			EventAggregator.GetEvent<RoomsMenuToggleEvent>().Publish(new RoomsMenuToggleEventArgs() {
				IsOpen = true
			});
		}
		
		private void ShowBackToLocationButton(RoomEnteredEventArgs obj) 
		{
			// Cleared first so listeners from earlier room entries don't pile up on the button.
			backToLocationOrMenu.onClick.RemoveAllListeners();
			if (MenuInitialize_(obj.Room)) 
			{
				backToLocationOrMenu.onClick.AddListener(Open);
			} 
			else 
			{
				backToLocationOrMenu.onClick.AddListener(BackToLocationHandler);
			}
					
			backToMap.gameObject.SetActive(false);
			backToLocationOrMenu.gameObject.SetActive(true);
		}
		
		private bool MenuInitialize_(Rooms room) 
		{
			foreach (Transform child in roomsMenu.transform) 
			{
				UnityEngine.Object.Destroy(child.gameObject);
			}
			// For example, a location with three rooms gives two menu items and true, and a
			// single-room location gives an empty menu and false. The old items are destroyed in
			// both cases.
			if (room.Location.RoomsLocation.Count > 1) 
			{
				foreach (Rooms iteratedRoom in room.Location.RoomsLocation) 
				{
					// Comparing as object forces a reference check, so only the entered room
					// itself is skipped.
					if ((object)iteratedRoom == (object)room) 
					{
						continue;
					}
					
					RoomMenuItemViewModel component = GenClassTextPrefab.CreateIn
						<GenClassRoomMenuItem, RoomMenuItemViewModel>(roomsMenu.transform);
					
					component.Initialize(iteratedRoom);
				}
				return true;
			}
			return false;
		}
		
		private void BackToLocationHandler()
		{
			var dataContext = NiftyInsert.Get<MhlAmfTestDataContext>();
			int currentMap = dataContext.gameSettings.currentMapId;
			
			// Shows the map from the data context's currentMapId, and only when the command allows
			// that id.
			if(GlobalCommands.ShowMap.CanExecute(currentMap))
				GlobalCommands.ShowMap.Execute(currentMap);
		
			backToLocation.gameObject.SetActive (false);		
		}
		
		private void BackToMapHandler()
		{
			GlobalCommands.BackToMap.Execute(null);
		}
		
		private void ShowMapButton(MapLocationFocusChangeEventArgs obj) 
		{
			backToMap.gameObject.SetActive(obj.GotFocus);
			backToLocation.gameObject.SetActive (false);
		}
	}
}
