/*
 * Connects the game to the Funzay overlay. OnStart subscribes to game events through
 * EventAggregator and hooks Auth.Authenticating, then forwards the player level, support id and
 * validated payments to Funzay and switches advertising off and on around minigames. Once
 * onFunzayLoaded registers this object as an observer, Funzay calls back for the level, version
 * and support id, and the game is paused while a Funzay window or offer is shown and resumed when
 * it hides. Rewards of coin or money are added to the matching statistic.
 */
using UnityEngine;
using System.Collections.Generic;
using Zallanex.Events;
using System;
using UnityEngine.EventSystems;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Services
{
	public class GICenterProxy : TalriTec.Mvvm.ViewModelBase, PelraRel.IFzObserver, PelraRel.IFzProvider
	{
		private List<GICenterProxy> tmp = new List<GICenterProxy>(0);
		/// <summary>
		/// Static, so every instance shares it: it keeps the EventSystem found at show time so that
		/// hide can reactivate it, because FindObjectOfType skips inactive objects.
		/// </summary>
		static private UnityEngine.EventSystems.EventSystem eventSystem = null;

		[Ninject.Inject]
		private Zallanex.Infrastructure.IGameLogic GameLogic { get; set; }

		[Ninject.Inject]
		private Zallanex.Infrastructure.IAuthentication Auth { get; set; }
		/// <summary>
		/// Last known SuperLevel value, set at game start and on each level change, and returned to
		/// Funzay by getPlayerLevel; it stays 0 until the first of these.
		/// </summary>
		private int m_levelAttribute;
		private string m_strVersion;
		private bool isFunzayShown;

		public GICenterProxy ()
		{
		}

		protected void OnGameStarted(GameStartedEventArgs obj)
		{
			m_levelAttribute = GameLogic.GetStatistic(Stats.SuperLevel).Value;
			PelraRel.Funzay.SetPlayerLevel(m_levelAttribute);
			Debug.Log("GiCenterProxy::OnGameStarted  m_levelAttribute = " + m_levelAttribute);
		}

		private void OnToogleGiCenterEvent(ToggleGiCenterEventArgs args)
		{
			Debug.Log("GiCenterProxy::OnToogleGiCenterEvent, where = " + args.where);

			// A null or empty location opens the default Funzay view; otherwise the view for that
			// location is shown.
			if (String.IsNullOrEmpty (args.where)) {
				PelraRel.Funzay.ShowFunzay();
			} else {
				PelraRel.Funzay.ShowFunzay(args.where);
			}
		}

		private void OnPlayerLevelChangedEvent(PlayerStatChangedEventArgs args)
		{
			Debug.Log("GiCenterProxy::OnPlayerLevelChangedEvent");
			m_levelAttribute = args.Attribute.Value;
			PelraRel.Funzay.SetPlayerLevel(m_levelAttribute);
			Debug.Log("GiCenterProxy::OnPlayerLevelChangedEvent  m_levelAttribute = " + m_levelAttribute);

		}

		private void OnInitialLoadingCompleteEvent()
		{
			PelraRel.Funzay.SetNotificationsAllowed(true);
			PelraRel.Funzay.SetPushesAllowed(true);
		}

		private void  OnMinigameStartedEvent_(Minigames args)
		{
			// Advertising is off for the length of a minigame and comes back on when
			// MinigameCompleteEvent arrives.
			MarketingSDKProxy.AdvertisingEnabled = false;
		}

		private void  OnMinigameCompleteEvent_(MinigameCompleteEventArgs args)
		{
			MarketingSDKProxy.AdvertisingEnabled = true; 
		}
		
		protected override void OnStart()
		{
			Debug.Log("GiCenterProxy::OnStart");
			EventAggregator.GetEvent<Zallanex.Events.InitialLoadingCompleteEvent>().Subscribe(OnInitialLoadingCompleteEvent);
			EventAggregator.GetEvent<ToggleGiCenterEvent>().Subscribe(OnToogleGiCenterEvent);
			// The filter lets only changes to the SuperLevel statistic reach the handler, so other
			// stat changes leave the cached level alone.
			EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnPlayerLevelChangedEvent, attr => attr.Attribute.Code == Zallanex.DataLayer.GeneratedAmf.Stats.SuperLevel);
			EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted);
			EventAggregator.GetEvent<PaymentValidatedEvent>().Subscribe(OnPaymentValidatedEvent);
			EventAggregator.GetEvent<MinigameStartedEvent>().Subscribe(OnMinigameStartedEvent_);
			EventAggregator.GetEvent<MinigameCompleteEvent>().Subscribe(OnMinigameCompleteEvent_);

			this.Auth.Authenticating += HandleAuthenticating;

			// Notifications and pushes stay blocked until initial loading completes or
			// onFunzayLoaded runs, and whichever comes first turns them on.
			PelraRel.Funzay.SetNotificationsAllowed(false);
			PelraRel.Funzay.SetPushesAllowed(false);
		}

		void HandleAuthenticating (object sender, AuthInfo e)
		{
			// Nothing is sent while the support id is empty; otherwise the same id goes to both
			// Funzay and DevToDevSDK.
			if (!String.IsNullOrEmpty(Auth.SupportId)) {
				PelraRel.Funzay.SetSupportId(Auth.SupportId);
				DevToDevSDK.UserUdid = Auth.SupportId;
			}
		}

		public void OnPaymentValidatedEvent(PaymentValidatedEventArgs args)
		{
			Debug.Log("GICenterProxy::OnPaymentValidatedEvent");
			PaymentPositions payment = args.PaymentPosition;
			Debug.LogError("GICenterProxy::OnPaymentValidatedEvent PaymentPosition.price = " + payment.price);
			Debug.LogError("GICenterProxy::OnPaymentValidatedEvent PaymentPosition.MoneyType.stat = " + payment.MoneyType.stat);
			Debug.LogError("GICenterProxy::OnPaymentValidatedEvent PaymentPosition.amount = " + payment.amount);
			// The currency code is fixed as "USD" here, and price, money stat and amount are
			// passed as they come from the payment position.
			PelraRel.Funzay.SavePayment (payment.bundleId, "USD", payment.price, payment.MoneyType.stat, payment.amount);
		}

		public int getPlayerLevel()
		{
			Debug.Log("GiCenterProxy::getPlayerLevel  m_levelAttribute = " + m_levelAttribute);
			return m_levelAttribute;
		}

		public string getVersion()
		{
			return MhlUtils.Version;
		}

		public string getSupportId()
		{
			Debug.Log("GiCenterProxy::getSupportId begin");
			// This placeholder is returned to Funzay whenever Auth has no support id yet.
			String supportId = "NoConnectionToGameServer";
			if (!String.IsNullOrEmpty(Auth.SupportId)) {
				supportId = Auth.SupportId;
			}
			Debug.Log("GiCenterProxy::getSupportId end, supportID = " + supportId);
			return supportId;
		}

		public string getSupportExtra()
		{
			return string.Empty;
		}

		public void onFunzayLoaded()
		{
			Debug.Log("GiCenterProxy::onFunzayLoaded begin");
			PelraRel.Funzay.SetNotificationsAllowed(true);
			PelraRel.Funzay.SetPushesAllowed(true);
			// Registering as an observer is what routes the on* and user callbacks below to this
			// object.
			PelraRel.Funzay.AddObserver(this);
			Debug.Log("GiCenterProxy::onFunzayLoaded end");
		}

		public void somethingHideAndGameShow(){
			System.Log.Info("GICenterProxy::somethingHideAndGameShow");
			// Restores normal game speed; if no EventSystem was ever cached, UI input is left as
			// it is.
			Time.timeScale = 1f;

			if (eventSystem != null)
			{
				eventSystem.gameObject.SetActive(true);
			}

			System.Log.Info("Enable EventSystem after work is done");
		}

		public void somethingShowAndGameHide(){
			System.Log.Info("GICenterProxy::somethingShowAndGameHide");
			Time.timeScale = 0f;

			// If no active EventSystem is found, the one cached earlier is still used, so a second
			// show in a row still disables input.
			EventSystem found = UnityEngine.Object.FindObjectOfType<EventSystem> ();
			if (found != null)
			{
				eventSystem = found;
			}
			if (eventSystem != null)
			{
				// Turning off the EventSystem blocks game UI input while the overlay covers the
				// screen, together with the pause from timeScale 0.
				eventSystem.gameObject.SetActive(false);
			}

			System.Log.Info("Disable EventSystem while work in progress");
		}
		
		public void onHide()
		{
			Debug.Log("Funzay main window was hidden");
			somethingHideAndGameShow ();
			// Reset after the game has resumed; it is set to true again by onShow and onOfferShow.
			isFunzayShown = false;
		}

		public void onOfferHide()
		{
			Debug.Log("Funzay offer was hidden");
			somethingHideAndGameShow ();
			isFunzayShown = false;
		}

		public void onOfferShow()
		{
			Debug.Log("Funzay offer was shown");
			somethingShowAndGameHide ();
			isFunzayShown = true;
		}

		public void onShow()
		{
			Debug.Log("Funzay main window was shown");
			somethingShowAndGameHide ();
			isFunzayShown = true;
		}
		
		public void newsCountChange(int newsCount)
		{
			Debug.Log("Funzay news count changes " + newsCount);
		}
		
		public void executeCommand(string command, List<object> arguments)
		{
			Debug.Log("Funzay executing in-game command " + command + " with args " + arguments);
		}
		
		public void onUserReward(string currency, int amount)
		{
			// Only "coin" and "money" change a statistic, and any other currency is just logged; a
			// negative amount lowers the balance.
			if (currency == "coin")
			{
				GameLogic.GetStatistic(Stats.Coin).Value += amount;
			} 
			if (currency == "money")
			{
				GameLogic.GetStatistic(Stats.Money).Value += amount;
			}
			Debug.Log("onUserReward " + amount + " " + currency);
		}

		public void userDataDidReceive(string data) 
		{
			Debug.Log("userDataDidReceive " + data);
		}
	}
}
