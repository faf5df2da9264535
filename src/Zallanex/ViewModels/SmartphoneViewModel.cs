/*
 * Drives the smartphone window, which shows one page at a time: the app grid, settings, the
 * telbezo content, or contacts. Page events and the back buttons set m_strCurrPageCode and call
 * Initialize_. Initialize_ hides every page, shows the chosen one and builds its content. Opening
 * and closing publish SmartphoneOpenedEvent. While open, a scene pointer-up closes the window, and
 * the clock text updates each frame. App elements are created once and kept in m_arApps, so later
 * opens only toggle their animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Interactive;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using UnityEngine.UI;

namespace Zallanex.ViewModels
{		
	public class SmartphoneViewModel : GuiWidgetViewModel
	{
		#region Bindable properties
		public GridLayoutGroup  applications;
		public telbezoAppViewModel telbezoContent;
		public SettingsViewModel appSettings;
		public GameObject   contactsList;
		public ContactsElement contactBase;
		public Button  back;
		public Button  backContacts;
		public Text pageTitle;
		public Text 	phoneHours;
		public Text 	phoneSeconds;
		public Text 	phoneMinutes;
		#endregion
		
		public Animator Animator  { get {return content.GetComponent<Animator>();} }
		
		/// <summary>
		/// A game start rebuilds the page currently named by m_strCurrPageCode without changing it.
		/// </summary>
		private void OnGameStarted_(Zallanex.Events.GameStartedEventArgs obj)
		{
			Initialize_();
		}
		
		protected override void OnPostAwake ()
		{
			AddSubscription (EventAggregator.GetEvent<GameStartedEvent> ().Subscribe(OnGameStarted_));
			AddSubscription (EventAggregator.GetEvent<Zallanex.Events.ToggleSmartphoneEvent>().Subscribe(OnToggleSmartphone_));
			// CloseSmartphoneEvent closes the widget directly, with no toggle check.
			AddSubscription (EventAggregator.GetEvent<Zallanex.Events.CloseSmartphoneEvent>().Subscribe(Close));
			
			AddSubscription (EventAggregator.GetEvent<OpenPhonePageEvent>().Subscribe(OnOpenPage));
			AddSubscription (EventAggregator.GetEvent<Zallanex.Events.ToggleTelbezoContentEvent>().Subscribe(OnShowTelbezoContent));
			AddSubscription (EventAggregator.GetEvent<Zallanex.Events.ToggleSettingsDialogEvent>().Subscribe(OnShowSettings));
			AddSubscription (EventAggregator.GetEvent<Zallanex.Events.SmartphoneApplicationEvent>().Subscribe(OnPhoneApplication));
			AddSubscription (EventAggregator.GetEvent<SmartphoneStartApplicationAnimationEvent>().Subscribe(OnAnimationApplication));
			AddSubscription (EventAggregator.GetEvent<Zallanex.Events.ShowContactsEvent>().Subscribe(OnShowContacts));
						

			// This is a plain C# event rather than an AddSubscription token, so it is removed by
			// hand in OnDestruction.
			SceneInput.PointerUp += HandlePointerUp_;
			
			back.onClick.AddListener(OnPressBack);
			backContacts.onClick.AddListener(OnPressBack);
		}		
	
		////////////////////////////////////////////////
		
		protected override void OnDestruction ()
		{
			SceneInput.PointerUp -= HandlePointerUp_;	
			base.OnDestruction ();
		}
		
		/// <summary>
		/// A pointer-up is consumed with Use only when it actually closed the phone; otherwise it
		/// passes on.
		/// </summary>
		private void HandlePointerUp_(object sender, PointerEventArgs e)
		{
			if (IsOpen)
			{
				Close();
				e.Use();
			}
		}
		
		protected override void OnClose ()
		{
			EventAggregator.GetEvent<SmartphoneOpenedEvent>().Publish(new SmartphoneOpenedEventArgs(){IsOpen = false});
		}
		
		protected override void OnOpen ()
		{
			// Canvas groups are re-enabled first, so apps locked during an earlier session are
			// clickable again.
			UnlockButtons();
			
			// Every app element is reset to its off animation state before the open is announced.
			foreach (ApplicationViewModel element in m_arApps)
			{
				element.ToggleOff();
			}

			EventAggregator.GetEvent<SmartphoneOpenedEvent>().Publish(new SmartphoneOpenedEventArgs(){IsOpen = true});
		}
		
		private void OnToggleSmartphone_()
		{
			if (IsOpen)
			{
				Close();
			}
			else
			{
				Open ();
			}
		}
		
		
		[Inject]
		private ISceneInput SceneInput           { get; set; }
		
		[Inject]
		private MhlAmfTestDataContext DataContext								{get;set;}

		[Inject]
		private TalriTec.Infrastructure.IAssetManager AssetManager         { get; set; }
		
		#region changeAnim
		/// <summary>
		/// Triggered by SmartphoneStartApplicationAnimationEvent; every app element already created
		/// switches to its on state.
		/// </summary>
		private void OnAnimationApplication()
		{
			foreach (ApplicationViewModel element in m_arApps)
			{
				element.ToggleOn();
			}
		}	
		#endregion
		private void Update()
		{
			if (IsOpen)
			{
				DateTime time = DateTime.Now.ToLocalTime();
		
				// Hours and minutes are zero-padded to two digits, so 9:05 shows as "09" and "05".
				phoneHours.text = time.Hour < 10 ? "0" + time.Hour : time.Hour.ToString();
				phoneMinutes.text = time.Minute < 10 ? "0" + time.Minute : time.Minute.ToString();
				 
			    // The seconds indicator is hidden on even seconds and shown on odd ones, so it
			    // blinks with a two-second period.
			    if (time.Second % 2 == 0)
				{
					phoneSeconds.gameObject.SetActive (false);
				}
				else
				{
					phoneSeconds.gameObject.SetActive (true);
				}
			}
		}
		
		private void OnPhoneApplication(SmartphoneApplicationEventArgs args)
		{
			// The title only follows the selected app on the settings page, and only for ids
			// present in phoneApps.
			if (m_strCurrPageCode == PhoneApps.pageSettings && DataContext.phoneApps.ContainsKey(args.Id))
			{
				pageTitle.text = DataContext.phoneApps[args.Id].title;
			}
		}
		
		private void OnShowSettings ()
		{
			m_strCurrPageCode = PhoneApps.pageSettings;
			Initialize_();
		}		
		
		private void OnShowTelbezoContent ()
		{
			m_strCurrPageCode = PhoneApps.pageTelbezo;
			Initialize_();
		}
		
		private void OnShowContacts ()
		{
			m_strCurrPageCode = PhoneApps.pageContacts;
			Initialize_();
		}		
		
		private void OnOpenPage(OpenPhonePageEventArgs args)
		{
			m_strCurrPageCode = args.m_strPageCode;
			Initialize_();
		}
		
		private void OnPressBack()
		{
			m_strCurrPageCode = PhoneApps.pageMain;
			Initialize_();
		}
		
		/// <summary>
		/// Every page is hidden first, then at most one is shown according to m_strCurrPageCode. An
		/// unknown code leaves all four pages hidden.
		/// </summary>
		private void Initialize_()
		{
			GridLayoutGroup currentPage = null;
			
			applications.gameObject.SetActive(false);
			appSettings.gameObject.SetActive(false);
			telbezoContent.gameObject.SetActive(false);
			contactsList.gameObject.SetActive(false);
			
			if (m_strCurrPageCode == PhoneApps.pageMain)
			{				
				// Only the main page sets currentPage, so the app grid below is only ever built
				// from the main page.
				currentPage = applications;
				
				applications.gameObject.SetActive(true);
				back.gameObject.SetActive(false);
				pageTitle.gameObject.SetActive(false);
			}
			
			if (m_strCurrPageCode == PhoneApps.pageSettings)
			{
				appSettings.gameObject.SetActive(true);
				appSettings.Initialize();
				
				back.gameObject.SetActive(true);
				pageTitle.gameObject.SetActive(true);
				// The settings title starts empty and is filled in later by OnPhoneApplication.
				pageTitle.text = string.Empty;
			}
			if (m_strCurrPageCode == PhoneApps.pageTelbezo)
			{
				telbezoContent.gameObject.SetActive (true);
			
				back.gameObject.SetActive(true);
				pageTitle.gameObject.SetActive(true);
				pageTitle.text = DataContext.telbezoVideo.appTitle;
			}
			if (m_strCurrPageCode == PhoneApps.pageContacts)
			{
				// The contacts page hides the shared back button and title; it has its own
				// backContacts button.
				back.gameObject.SetActive(false);
				pageTitle.gameObject.SetActive(false);
				contactsList.gameObject.SetActive(true);
				
				//Clear list
				contactBase.transform.parent.Cast<Transform>()
				                     .Where(t => t != contactBase.transform && t != backContacts.transform.parent)
				                     .ToList()
				                     .ForEach(t => Destroy (t.gameObject));
				contactBase.gameObject.SetActive (false);	
				foreach(Contacts dataCopy in DataContext.contacts.Values.OrderBy(c => c.order))
				{
					// A contact with a visibility expression that evaluates to false is skipped; a
					// contact with no expression is always shown.
					if (dataCopy.visible.IsSet && !dataCopy.visible.Value.Invoke<bool>().Value)
					{
						continue;
					}
					
					ContactsElement element = (UnityEngine.Object.Instantiate(contactBase.gameObject) as GameObject).GetComponent<ContactsElement>();
					element.transform.SetParent (contactBase.transform.parent, false);
					element.gameObject.SetActive(true);
					element.Init(dataCopy);
					
					// A click logs the contact and runs its action expression, if one is set.
					element.button.onClick.AddListener(() => 
					{
						Debug.Log ("open contact: " + dataCopy.title);
						if (dataCopy.action.IsSet)
						{
							Debug.Log ("call action");
							dataCopy.action.Value.Invoke();
						}
					});
				}
				// The back button row is moved below the newly created contacts.
				backContacts.transform.parent.SetAsLastSibling();
				
				// A normalized position of 1 scrolls the list back to the top.
				contactsList.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
			}
			
			// The app grid is built only while m_arApps is empty, so later main-page visits reuse
			// the elements made the first time. Apps are ordered by order and dropped when their
			// visibility expression is false or when their page does not match the current one.
			if (m_arApps.Count == 0 && currentPage)
			{
				var apps = DataContext.phoneApps.Values.OrderBy(a => a.order);
				foreach (PhoneApps dataCopy in apps)
				{
					if (dataCopy.visibility.IsSet && !dataCopy.visibility.Value.Invoke<bool>().Value)
					{
				 		continue;
					}

					if (m_strCurrPageCode != dataCopy.page)
					{
						continue;
					}
					
					ApplicationViewModel element = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassSmartphoneApplication, ApplicationViewModel>(currentPage.transform);
					element.Initialize(dataCopy);	
					m_arApps.Add(element);		
				}
			}
		}
		
		/// <summary>
		/// Starts empty, so nothing is shown until an event or back press sets a page code.
		/// </summary>
		private string 									m_strCurrPageCode = string.Empty;
		private List<ApplicationViewModel> 				m_arApps = new List<ApplicationViewModel>();
		
		private void UnlockButtons()
		{	
			// Without the includeInactive flag, GetComponentsInChildren finds only groups on
			// active objects, so groups on hidden pages are not unlocked.
			CanvasGroup[] groups = GetComponentsInChildren<CanvasGroup>();
			foreach (CanvasGroup current in groups)
			{
				current.blocksRaycasts = true;
				current.interactable = true;
			}
		}
	}
}
