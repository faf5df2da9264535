/*
 * A widget presenting a video and an app described by the data context's telbezoVideo record. It
 * opens and closes on ToggleTelbezoContentEvent or the close button. Each open refills the texts
 * and images and decides whether the video is locked. A locked video gets a disabled button, a
 * "lock" icon and a countdown coroutine; an unlocked one gets a "play" icon. Closing drops the
 * asset handles and stops the countdown. The video button publishes ShowTextViewerEvent with a
 * filled-in URL, and the app button opens the app URL.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TalriTec.Mvvm;
using TalriTec.EventModel;
using TalriTec;
using Zallanex.Infrastructure;
using Ninject;
using TalriTec.Infrastructure;
using TalriTec.Managers;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.ViewModels;
using Zallanex.Events;

public class telbezoContentViewModel : GuiWidgetViewModel 
{
	public Text m_videoTitle;
	
	public Image m_videoPreview;
	public Image m_videoPreviewIcon;
	
	public Text m_videoDescription;
	
	public Text m_videoTimer;
	
	public Button m_videoButton;
	public Text m_videoButtonText;

	public Text m_appTitle;
	
	public Image m_appIcon;
	public Text m_appDescription;

	public Button m_appButton;

	public Button m_closeButton;
	
	public Text m_appButtonText;
	
	//! Дескриптор для видео
	private IAssetHandle<Texture2D> m_videoAssetHandle;
	//! Дескриптор для иконки
	private IAssetHandle<Texture2D> m_appAssetHandle;
					
	private ShowTextViewerEvent m_showTextViewerEvent;

	//! Таймер для отсчета времени
	private static WaitForSeconds m_repeatTimeSec = new WaitForSeconds(1.0f);
	private static WaitForSeconds m_repeatTimeMin = new WaitForSeconds(60.0f);
	
	[Inject]
	private MhlAmfTestDataContext DataContext { get; set; }

	[Inject]
	private IAuthentication Auth { get; set; }
		
	[Inject]
	private IGuiIconsService IconsService { get; set; }

	protected override void OnPostAwake()
	{
		EventAggregator.GetEvent<LoadSceneTriggerDataReadyEvent>().Subscribe(OnDataReady_);
			
		m_showTextViewerEvent = NiftyInsert.Get<IEventAggregator>().GetEvent<ShowTextViewerEvent>();
		AddSubscription(EventAggregator.GetEvent<Zallanex.Events.ToggleTelbezoContentEvent>().Subscribe(OnToggleTelbezoContent));

		m_videoButton.onClick.AddListener (OnVideoButton);
		
		m_appButton.onClick.AddListener (OnAppButton);

		m_closeButton.onClick.AddListener (OnToggleTelbezoContent);
	}

	private void OnToggleTelbezoContent()
	{
		if (IsOpen) 
		{
			Close();
		}
		else 
		{
			Open();
		}
	}
	
	private void OnVideoButton()
	{
		// Acts only when the video is unlocked and the viewer event was obtained in OnPostAwake.
		if(m_videoButton.interactable && m_showTextViewerEvent != null)
		{
			string url = DataContext.telbezoVideo.videoUrl;
			string userId = Auth.SupportId;
			string platformId = "ios"; 

			if(!string.IsNullOrEmpty(userId))
			{
				// Placeholders in the configured URL are replaced: "[userId]" with the support id
				// when there is one, and "[platformId]" with "ios".
				url = url.Replace("[userId]", userId);
			}

			if(!string.IsNullOrEmpty(platformId))
			{
				url = url.Replace("[platformId]", platformId);
			}

			m_showTextViewerEvent.Publish(new ShowTextViewerEventArgs(){title = DataContext.telbezoVideo.videoTitle, url = url});
		}
	}

	private void OnAppButton()
	{
		var dbInfo = DataContext.telbezoVideo;
		Application.OpenURL (dbInfo.appUrl);
	}
	
	/// <summary>
	/// Returns the seconds until the video unlocks: the scheduler entry with key 1, minus videoTime
	/// minutes, minus the current unix time. For example, entry time 10000, videoTime 5 and now
	/// 9000 give 10000 - 300 - 9000 = 700. Without a scheduler or that key it returns 0, which
	/// counts as unlocked.
	/// </summary>
	private int TimeToEnabled()
	{
		if (DataContext.telbezoScheduler == null || !DataContext.telbezoScheduler.ContainsKey(1))
			return 0;

		int time = DataContext.telbezoScheduler[1].time;
		int toTime = time - DataContext.telbezoVideo.videoTime * 60;
		return toTime - TimeHelper.unixTime();
	}
	
	protected IEnumerator UpdateTimer() 
	{
		// int.MaxValue keeps the loop going until a real value from TimeToEnabled has reached
		// zero.
		int timeToEnable = int.MaxValue;
		do 
		{			
			if (!m_videoButton.interactable) 
			{
				timeToEnable = TimeToEnabled();
				if (timeToEnable <= 0) 
				{
					m_videoTimer.gameObject.SetActive(false);
					m_videoButton.interactable = true;
				}
				System.TimeSpan ts = System.TimeSpan.FromSeconds(timeToEnable);
				// Uses the two largest units: days and hours, then hours and minutes when under a
				// day, then minutes and seconds when under an hour. For example, 700 seconds gives
				// "11 м. 40 c.".
				string t_text = string.Format("{0:D2} д. {1:D2} ч.", ts.Days, ts.Hours);
				if (ts.Days == 0)
				{
					t_text = string.Format("{0:D2} ч. {1:D2} м.", ts.Hours, ts.Minutes);
				}
				if (ts.Days == 0 && ts.Hours == 0)
				{
					t_text = string.Format("{0:D2} м. {1:D2} c.", ts.Minutes, ts.Seconds);
				}
				
				m_videoTimer.text = "Осталось времени:" + t_text;
				// Waits a minute when the Hours component is above zero, otherwise one second.
				if (ts.Hours > 0)
					yield return m_repeatTimeMin;
				else
					yield return m_repeatTimeSec;
			}
		}
		while (timeToEnable > 0);
	}
	
	protected override void OnClose() 
	{
		//Освобождаем дескрипторы у изображение
		m_videoAssetHandle = null;
		m_appAssetHandle = null;
		
		// Stops the countdown so it doesn't run while closed; OnOpen starts a new one when the
		// video is locked.
		StopAllCoroutines ();

		base.OnClose ();
	}

	protected override void OnOpen () 
	{
		var dbInfo = DataContext.telbezoVideo;
		string iconName = null;
		
		//Video
		m_videoTitle.text = dbInfo.videoTitle;
		
		m_videoAssetHandle = m_videoPreview.LazyUpdateFromAsset(dbInfo.videoPreview);
			
		m_videoDescription.text = dbInfo.videoDescription;

		if(TimeToEnabled () > 0)
		{
			m_videoTimer.gameObject.gameObject.SetActive (true);
			m_videoTimer.text = "Осталось времени: ";
			m_videoButton.interactable = false;
			iconName = "lock";
			
			StartCoroutine(UpdateTimer());
		}
		else
		{
			m_videoTimer.gameObject.gameObject.SetActive (false);
			m_videoButton.interactable = true;
			iconName = "play";
		}

		var guiIconsList = DataContext.guiIcons.Values;

		//Получаем реальное положение иконки.
		string iconImage = null;
		
		foreach(GuiIcons gameIcon in guiIconsList)
		{
			// The first icon whose code equals iconName supplies the image; if none matches, the
			// preview icon is left unchanged.
			if(gameIcon.code == iconName)
			{
				iconImage = gameIcon.image;
				break;
			}
		}
		
		//Ставим иконку
		if(!string.IsNullOrEmpty(iconImage))
		{
			IconsService.InitializeImage(ref m_videoPreviewIcon, iconImage);
		}
	
		//App
		m_appTitle.text = dbInfo.appTitle;
		
		m_appAssetHandle = m_appIcon.LazyUpdateFromAsset(dbInfo.appIcon);

		m_appDescription.text = dbInfo.appDescription;

		base.OnOpen ();
	}

	private void OnDataReady_()
	{
	}
}
