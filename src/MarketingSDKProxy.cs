/*
 * Forwards game events to metrics and to several analytics and marketing SDKs. OnStart subscribes
 * the handlers to game events and then starts each SDK in turn. Each handler first records a count
 * through MetricsService, then reports to Google Analytics, DevToDev, Flurry, MAT, AppsFlyer or
 * Facebook, depending on the event. The enabledFB flag and PlayerPrefs keys are the only state
 * kept between calls, and Stop ends the DevToDev, Flurry and Google Analytics sessions.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using TalriTec;
using TalriTec.Mvvm;
using Ninject;
using Ninject.Syntax;
using Zallanex.Infrastructure;
using Zallanex.Services;
using Zallanex.Models;
using Zallanex.DataLayer.Persistence;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using TalriTec.EventModel;
using Zallanex.Utils;
using TalriTec.Extensions;
using AssemblyCSharp;


public class MarketingSDKProxy: ViewModelBase { 
    /// <summary>
    /// This stays false until FB.Init calls back into SetFBInit, and it gates the Facebook events
    /// sent from OnLevelUp and OnTutorial.
    /// </summary>
    private bool enabledFB = false; 
    /// <summary>
    /// Public so that Unity can assign it from the scene; OnStart starts a session only when it is
    /// set.
    /// </summary>
    public GoogleAnalyticsV3 googleAnalytics;
	/// <summary>
	/// The "__Internal" entry point binds to native code linked into the app binary itself, as
	/// Unity does for iOS plugins.
	/// </summary>
	[System.Runtime.InteropServices.DllImport ("__Internal", EntryPoint="reportWithConversionID")]
	static extern void reportWithConversionID(string reportWithConversionID, string label, string value, bool isRepeatable);

	public MarketingSDKProxy()
	{
	}
	
	
	
	/// <summary>
	/// Static, so the value is shared by all instances and changes only through AdvertisingEnabled.
	/// </summary>
	private static bool advertisingEnabled_ = false;
	
	
	/// <summary>
	/// Maps a spent statistic's code to the metric name used by OnStatisticSpent, and a code that
	/// is not listed produces no metric.
	/// </summary>
	private static Dictionary<string,string> statMap = new Dictionary<string, string> {
		{ "energy", "spentEnergy" },
		{ Stats.Money, "spentMoney" },
		{ Stats.Coin, "spentCoins" },
		{ Stats.Puck, "spentPucks" },
		{ Stats.Heart, "spentHearts" },
	};
	
	[Inject]
	private MhlAmfTestDataContext DataContext { get; set; }
		
	[Inject]
	private IGameLogic GameLogic { get; set; }
	
	[Inject]
	private MetricsService MetricsService { get; set; }


	/// <summary>
	/// Setting the flag also passes it to PelraRel.Funzay as both the push permission and the
	/// notification permission, then logs it.
	/// </summary>
	public static bool AdvertisingEnabled { get { return advertisingEnabled_; } 
		set
		{
			advertisingEnabled_ = value;
			PelraRel.Funzay.SetPushesAllowed(advertisingEnabled_);
			PelraRel.Funzay.SetNotificationsAllowed(advertisingEnabled_);
			Log.Info("Avertising enabled = {0}", value);
		}
	}
	


   	/// <summary>
   	/// Passed to FB.Init as its completion callback, so Facebook app events are sent only after it
   	/// runs.
   	/// </summary>
   	private void SetFBInit() {
		this.enabledFB = true;
		FB.ActivateApp();
   	}

	/// <summary>
	/// Passed to FB.Init as the hide callback: the game time scale drops to 0 while the game is
	/// hidden and is set to 1 when it is shown again.
	/// </summary>
	private void OnHideUnity(bool isGameShown) {
	    if (!isGameShown) {
	        Time.timeScale = 0;
	    } else {
	        Time.timeScale = 1;
	    }
	}

	protected override void OnAwake ()
	{
		Debug.Log ("HelperMarketingSDK::Awake");
	}
	
	void Stop()
	{
		Debug.Log ("HelperMarketingSDK::Stop");
		DevToDevSDK.EndSession();
        FlurryAgent.Instance.onEndSession();
        googleAnalytics.StopSession();
	}	
	
	/// <summary>
	/// Handlers are subscribed before the SDKs start. OnLevelUp receives only changes to the
	/// Stats.SuperLevel attribute because of the filter predicate given with its subscription.
	/// </summary>
	protected override void OnStart ()
	{
        Debug.Log("HelperMarketingSDK::Start -> begin");
		//event	
		EventAggregator.GetEvent<PlayerStatChangedEvent>().
			Subscribe(OnLevelUp, attr => attr.Attribute.Code == Stats.SuperLevel);
			
		EventAggregator.GetEvent<ApplyStepsEvent>().
			Subscribe(OnApplyStep);
		EventAggregator.GetEvent<PurchaseSuccessfulEvent>().
			Subscribe(OnPurchaseSuccessfulEvent);		
		EventAggregator.GetEvent<PaymentValidatedEvent>().
			Subscribe(OnPaymentValidatedEvent);
		EventAggregator.GetEvent<PaymentRejectedEvent>().
			Subscribe(OnPaymentRejectedEvent);
		EventAggregator.GetEvent<BuyPremiumContentEvent>().
			Subscribe(OnBuyPremiumContentEvent);
		EventAggregator.GetEvent<OnBuyItemEvent>().
			Subscribe(OnBuyItemEvent);
		EventAggregator.GetEvent<QuestCompleteEvent>().
			Subscribe(OnQuestComplete);
		EventAggregator.GetEvent<WorkCompleteEvent>().
			Subscribe(OnWorkComplete);
		EventAggregator.GetEvent<StatisticSpentEvent>().
			Subscribe(OnStatisticSpent);
		
        // GCT
        Debug.Log("HelperMarketingSDK::Start -> GCT");
		// Assigning through the setter switches pushes and notifications off at every start.
		AdvertisingEnabled = false;
		// Only the key's presence matters here; it is written once and its value is never read in
		// this class.
		if(!PlayerPrefs.HasKey("first_start"))
		{
			PlayerPrefs.SetInt("first_start", 1);
		}
			
        // GA
        Debug.Log("HelperMarketingSDK::Start -> GA");
        if (googleAnalytics == null) { 
            Debug.LogError("HelperMarketingSDK::Start -> GA is NULL"); 
        }
        else { 
            googleAnalytics.StartSession(); 
        } 
        
        
        // D2D
        Debug.Log("HelperMarketingSDK::Start -> D2D");
        // DevToDev logging follows MhlUtils.ShowRuntimeDebuggingTools.
        DevToDevSDK.SetActiveLog(MhlUtils.ShowRuntimeDebuggingTools);
        DevToDevSDK.Initialize("YOUR_DEVTODEV_APP_KEY", "YOUR_DEVTODEV_SECRET_KEY");
        DevToDevSDK.StartSession();
	
         
        // MAT
        Debug.Log("HelperMarketingSDK::Start -> MAT");
        MATBinding.Init("YOUR_MAT_ADVERTISER_ID", "YOUR_MAT_CONVERSION_KEY");
        MATBinding.SetDelegate(true);
        MATBinding.MeasureSession();        
		
	
        // FB
        Debug.Log("HelperMarketingSDK::Start -> FB");
        Debug.Log("HelperMarketingSDK::Start Facebook AppId is " + FBSettings.AppId);
        // enabledFB stays false until SetFBInit is called back, so level-ups and tutorial
        // completions before then skip Facebook.
        FB.Init(this.SetFBInit, this.OnHideUnity);   

        
        // AF
        Debug.Log("HelperMarketingSDK::Start -> AF");
        AppsFlyer.setAppsFlyerKey("YOUR_APPSFLYER_DEV_KEY");
        AppsFlyer.setAppID("YOUR_APP_STORE_ID");
        AppsFlyer.trackAppLaunch();

          
        // CB
        Debug.Log("HelperMarketingSDK::Start -> CB");

        
        // Flurry
        Debug.Log("HelperMarketingSDK::Start -> Flurry");
        FlurryAgent.Instance.onStartSession("YOUR_FLURRY_API_KEY");
        
        Debug.Log("HelperMarketingSDK::Start -> end");
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// The metric calls in this class pass an event name, a count or amount, and the related object
	/// id.
	/// </summary>
	public void OnWorkComplete(WorkCompleteEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnWorkComplete, work id " + args.Work.id);
		MetricsService.ApplyMetric("workComplete", 1, args.Work.id);
	}
	
	public void OnQuestComplete(QuestCompleteEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnQuestComplete, quest id " + args.Quest.id);
		MetricsService.ApplyMetric("questComplete", 1, args.Quest.id);
	}


	public void OnPurchaseSuccessfulEvent(PaymentSuccessfulEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnPurchaseSuccessfulEvent");
	        MetricsService.ApplyMetric("purchaseSuccess", 1, args.PaymentPosition.id);
	}

	public void OnPaymentRejectedEvent(PaymentRejectedEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnPaymentRejectedEvent");
		MetricsService.ApplyMetric("purchaseRejected", 1, args.PaymentPosition.id);
	}
	
	/// <summary>
	/// Each validated payment is reported to DevToDev, PelraRel.Funzay, Google Analytics, Facebook
	/// and AppsFlyer with the price in USD. The Google Analytics value is the price times 100,
	/// truncated to long, so a price of 2.5 gives 250.
	/// </summary>
	public void OnPaymentValidatedEvent(PaymentValidatedEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnPaymentValidatedEvent");
		MetricsService.ApplyMetric("paymentValidated", 1, args.PaymentPosition.id);
		
		PaymentPositions pos = args.PaymentPosition;
		string transactionIdentifier = args.TransactionId;		

        Debug.Log("MarketingSDKProxy::OnPaymentValidatedEvent PaymentPosition.bundleId = " + pos.bundleId);
        Debug.Log("MarketingSDKProxy::OnPaymentValidatedEvent PaymentPosition.price = " + pos.price);
        Debug.Log("MarketingSDKProxy::OnPaymentValidatedEvent PaymentPosition.currency = " + pos.MoneyType.stat);
        Debug.Log("MarketingSDKProxy::OnPaymentValidatedEvent PaymentPosition.amount = " + pos.amount);
        Debug.Log("MarketingSDKProxy::OnPaymentValidatedEventtransactionIdentifier = " + transactionIdentifier);
        
    	DevToDevSDK.RealPayment(transactionIdentifier, (float)pos.price, pos.bundleId, "USD");

        PelraRel.Funzay.SavePayment(pos.bundleId, "USD", pos.price, pos.MoneyType.stat, pos.amount);
        
        googleAnalytics.LogEvent(new EventHitBuilder()
        	.SetEventCategory("Payment")
        	.SetEventAction("Done")
			.SetEventLabel(pos.bundleId)
        	.SetEventValue((long)(pos.price*100)));
	
// FB
        FB.AppEvents.LogPurchase((float)pos.price, "USD");                
		

        // This runs once per device: the first validated payment sets the firstbuy key and sends
        // the AppsFlyer and MAT first-buy events, and later payments skip the block.
        if(!PlayerPrefs.HasKey("firstbuy"))
        {
					PlayerPrefs.SetInt("firstbuy", 1);
			
			AppsFlyer.trackEvent("firstbuy", "happens");
			
			MATBinding.MeasureAction("firstbuy");
		}	

	    // The native conversion report runs on every validated payment with isRepeatable set to
	    // true.
	    reportWithConversionID("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL", "0.00", true);
		
		// The price is sent as a string with two decimals, so 4.5 becomes "4.50".
		AppsFlyer.trackEvent("purchase", pos.price.ToString("0.00"));
	}
	

	/// <summary>
	/// The transaction and item hits share one random transaction id, which links them to each
	/// other; the item is always sent with a quantity of 1.
	/// </summary>
	void OnBuyPremiumContentEvent(PremiumPlayerEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnBuyPremiumContentEvent, content id " + args.item.id);
		MetricsService.ApplyMetric("buyPremiumContent", 1, args.item.id);
		
		PremiumContent item = args.item;
		
		var transactionIdentifier = UnityEngine.Random.value.ToString();
		
		googleAnalytics.LogTransaction(new TransactionHitBuilder()
			.SetTransactionID(transactionIdentifier)
			.SetAffiliation("ingame")
			.SetCurrencyCode(item.currency)
			.SetRevenue((double)item.price));	

		googleAnalytics.LogItem(new ItemHitBuilder()
			.SetTransactionID(transactionIdentifier)
			.SetName(item.title)
			.SetSKU(item.id.ToString())
			.SetCurrencyCode(item.currency)
			.SetPrice((double)item.price)
			.SetQuantity(1));	


	}
	
	/// <summary>
	/// Same reporting as premium content, plus a DevToDev in-app purchase named from the item id,
	/// an underscore and the transliterated title.
	/// </summary>
	void OnBuyItemEvent(OnBuyItemEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnBuyItemEvent, item id " + args.m_item.id);
		MetricsService.ApplyMetric("buyItem", 1, args.m_item.id);
		
		Items item = args.m_item;
		
		DevToDevSDK.InAppPurchase(
			item.id + "_" + item.title.Transliterate(), 
			"buyItem", 
			1, 
			item.price, 
			item.currency);
		
		
		var transactionIdentifier = UnityEngine.Random.value.ToString();
		
		googleAnalytics.LogTransaction(new TransactionHitBuilder()
			.SetTransactionID(transactionIdentifier)
			.SetAffiliation("ingame")
			.SetCurrencyCode(item.currency)
			.SetRevenue((double)item.price));	

		googleAnalytics.LogItem(new ItemHitBuilder()
			.SetTransactionID(transactionIdentifier)
			.SetName(item.title)
			.SetSKU(item.id.ToString())
			.SetCurrencyCode(item.currency)
			.SetPrice((double)item.price)
			.SetQuantity(1));	
		
	}
	
	/// <summary>
	/// For each step id, a step coded tutor_end first triggers OnTutorial, then the step is logged
	/// under the label "[id]title". Any exception stops the remaining ids of the batch and is
	/// logged with the ids joined by commas, such as "3,7".
	/// </summary>
	public void OnApplyStep(ApplyStepsEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnApplyStep");
		Exceptions.TryFilterCatch(()=> {
			foreach (var id in args.StepIds) {
				if (DataContext.steps[id].code.Equals("tutor_end"))
				{
					OnTutorial();
				}
				
				string eventLabel = "["+DataContext.steps[id].id+"]"+ DataContext.steps[id].title.Transliterate();
				googleAnalytics.LogEvent(new EventHitBuilder()
					.SetEventCategory("Steps")
					.SetEventAction("Done")
					.SetEventLabel(eventLabel));
				
				DevToDevSDK.CustomEvent(eventLabel);
				// DevToDev receives the step's order value truncated to int.
				DevToDevSDK.Tutorial((int)DataContext.steps[id].order);				
				FlurryAgent.Instance.logEvent(eventLabel);
			}
		}, Exceptions.All, 
		ex => { Log.Error("Unable to send apply steps {0}, \n{1}", string.Join(",", Array.ConvertAll<int, string>(args.StepIds, x=>x.ToString())), Exceptions.FullMessage(ex)); });
	}
	
	/// <summary>
	/// The new SuperLevel value is sent as the Google Analytics label and value, to Facebook only
	/// once enabledFB is set, and to DevToDev with save metadata when persisted data exists.
	/// </summary>
	public void OnLevelUp(PlayerStatChangedEventArgs args)
	{
		var newLevel = args.Attribute.Value;
        Debug.Log("HelperMarketingSDK::OnLevelUp, new level is " + newLevel);
		MetricsService.ApplyMetric("levelUp", 1, newLevel);	
		
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("LevelUp")
			.SetEventAction("Done")
			.SetEventLabel("" + newLevel)
			.SetEventValue(newLevel));
		
		if(this.enabledFB) {
			FB.AppEvents.LogEvent(AppEventName.AchievedLevel, newLevel);
		}

		if (SaveData != null)
		{
			DevToDevSDK.Level(newLevel, GetSaveMetadata_());
		}
		else
		{
			DevToDevSDK.Level(newLevel);
		}
		
	}

	/// <summary>
	/// Reads the Coin and Money values of the first player in the save and casts each to int. If
	/// any read throws, the error is logged and the dictionary is returned with whatever entries
	/// were added, possibly none.
	/// </summary>
	private Dictionary<string, int> GetSaveMetadata_()
	{
		var data = new Dictionary<string, int>();
		try
		{
		     data[Stats.Coin] = (int)SaveData.PlayersData[0].StatisticValues[Stats.Coin];
			 data[Stats.Money] = (int)SaveData.PlayersData[0].StatisticValues[Stats.Money];
		}
		catch(Exception ex)
		{
			Log.Error("Unable to create save meta data:\n{0}", Exceptions.FullMessage(ex));
		}
		return data;
	}
	
    [Inject]
    private IPersistenceService Persistence { get; set; }
    /// <summary>
    /// This is null when no persistence service was injected, and OnLevelUp then calls DevToDev
    /// without metadata.
    /// </summary>
    private SaveData SaveData { get { return Persistence != null ? Persistence.Data : null; } }
	
	// statistic spent events
	public void OnStatisticSpent(StatisticSpentEventArgs args)
	{
        Debug.Log("HelperMarketingSDK::OnStatisticSpent, SpentStatistic = " + args.SpentStatistic.code + ", SpentAmount = " + args.SpentAmount + ", BoughtObjectId = " + args.BoughtObjectId + ", BoughtAmount = " + args.BoughtAmount);
		// These events come from SpendResource; for example, spending 30 of Stats.Coin on object 5
		// records ApplyMetric("spentCoins", 30, 5).
		foreach (var pair in statMap)
		{
			if (args.SpentStatistic.code.Equals(pair.Key))
			{
				MetricsService.ApplyMetric(pair.Value, args.SpentAmount, args.BoughtObjectId);
			}
		}
	}
	
	/// <summary>
	/// Runs when OnApplyStep meets a step coded tutor_end, and the Facebook event is sent only if
	/// enabledFB is set.
	/// </summary>
	public void OnTutorial()
	{
        Debug.Log("HelperMarketingSDK::OnTutorial");
		MetricsService.ApplyMetric("tutorial", 1, 0);
		
		googleAnalytics.LogEvent(new EventHitBuilder()
			.SetEventCategory("Steps")
			.SetEventAction("Done")
			.SetEventLabel("Tutor"));
		
		MATBinding.MeasureAction("tutorial");
		
		// FB
		if(this.enabledFB) {
			FB.AppEvents.LogEvent(AppEventName.CompletedTutorial);
		}
		
		AppsFlyer.trackEvent("tutorial", "finish");
	}


	

}
