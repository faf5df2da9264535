/*
 * Shows the current player character's avatar through its own camera, along with star-level icons
 * and an experience percentage. Nothing is drawn until GameStartedEvent arrives. OnGameStarted_
 * then builds the avatar, subscribes to star-level stat changes and actor switches, and draws the
 * stars. Every avatar build turns the camera off, and the loader's Loaded event turns it back on,
 * so the avatar only appears once it has loaded. Every star refresh also redraws the experience
 * bar.
 */
using UnityEngine;
using TalriTec.Mvvm;
using TalriTec;
using UnityEngine.UI;
using TalriTec.EventModel;
using Zallanex.Events;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Models;
using Zallanex.Utils;
using Ninject;
using Zallanex.Infrastructure;
using TalriTec.Utils;

public class CharacterInfoViewModel : ViewModelBase
{
	public Text levelValue;
	public Text experienceValue;
	public Image experienceProgress;
	public Zallanex.ViewModels.IsometricActor m_actor;
	public Camera m_actorCamera;
	public Image[] m_stars;
	private DebugTimer timer;
	
	[Inject]
	protected MhlAmfTestDataContext context { get; set; }
	
	protected override void OnPostAwake()
	{
		AddSubscription(EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted_));
		
		// Puts the avatar's renderer on the "Top layer" sorting layer, which sets its draw order
		// against other sprites.
		m_actor.renderer.sortingLayerName = "Top layer";
		
		// Hooked here, before OnGameStarted_ starts the first build, so the first Loaded event is
		// caught.
		m_actor.isometricActorLoader.Loaded += onActorLoad;
	}
	
	/// <summary>
	/// Runs once the avatar has finished loading: it shows the avatar through the camera again and
	/// stops the timer started in OnDataReady.
	/// </summary>
	private void onActorLoad(object sender, System.EventArgs e)
	{
		m_actorCamera.enabled = true;
		timer.Stop();
	}

	protected override bool RequiredCanvasGroup {
		get {
			return false;
		}
	}
	
	private void OnDataReady() 
	{
		timer = new DebugTimer("Load and build avatar");
		m_actor.gameObject.SetActive(true);
		// The camera stays off until onActorLoad, so the avatar is hidden while it is being built.
		m_actorCamera.enabled = false;
		m_actor.Actor = GameLogic.CurrentPlayerCharacter.Actor;
		m_actor.Initialize();
	}
	
	private void OnStatChanged(PlayerStatChangedEventArgs obj)
	{
		RefreshStars();
	}

	//Player changed event
	private void OnActorPlayerChanged(PlayerActorChangedEventArgs obj)
	{
		RefreshStars();
		
		m_actorCamera.enabled = false;
		m_actor.Actor = GameLogic.CurrentPlayerCharacter.Actor;
		m_actor.Initialize();
	}
	
	//! Сервис для работы с иконками интерфейса.
	[Inject]
	private IGuiIconsService IconsService { get; set; }

	/// <summary>
	/// Обновление уровней.
	/// </summary>
	private void RefreshStars()
	{
		//Выключаем активность звезд.
		foreach(Image star in m_stars)
		{
			star.gameObject.SetActive(false);
		}
		
		//Получаем уровень звезд.
		StarLevels currentStarLevel = GameLogic.GetStarLevel();
		
		//Если есть полученные звезды.
		if(currentStarLevel != null)
		{
			//Меняем иконки на звездах.
			for(int starIndex = 0; starIndex < currentStarLevel.starsCount; starIndex++)
			{
				// Only the first starsCount stars are switched back on. For example, starsCount 2
				// shows m_stars[0] and m_stars[1] with the star type's picture and leaves the rest
				// hidden.
				m_stars[starIndex].gameObject.SetActive(true);
				
				//Получаем иконку звезды.
				Image starImage = m_stars[starIndex];
				IconsService.InitializeImage(ref starImage, currentStarLevel.StarType.Picture.image);
			}
		}
		
		UpdateExperience_();
	}
	
	/// <summary>
	/// Обновление информации об опыте.
	/// </summary>
	private void UpdateExperience_()
	{	
		//Получаем процент прогресса (0 - 100%).
		int percentStarExp = GameLogic.GetPercentStarExp();
		//Предупреждение для фила фоллов < 0.001f.
		float fillProgress = percentStarExp/100.0f;
		
		experienceValue.text = string.Format("{0}%" ,percentStarExp);
		// Zero progress is drawn as a fill of 0.001 rather than 0; 0% gives 0.001 and 45% gives
		// 0.45.
		experienceProgress.fillAmount = fillProgress <= 0 ? .001f : fillProgress;
	}

	[Inject]
	public IGameLogic GameLogic { get; set; }

	private void OnGameStarted_(GameStartedEventArgs args) 
	{
		OnDataReady();
		
		// Only changes to the StarLevel stat reach OnStatChanged, and they are delivered on the UI
		// thread.
		AddSubscription(EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnStatChanged, ThreadOption.UIThread,
									attr => attr.Attribute.Code == Stats.StarLevel));
		
		AddSubscription(EventAggregator.GetEvent<PlayerActorChanged>().Subscribe(OnActorPlayerChanged));
		RefreshStars();
	}
}
