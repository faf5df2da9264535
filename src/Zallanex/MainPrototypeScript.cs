/*
 * A Unity component that starts the game and drives its services every frame. On awake it waits
 * for the logo video to finish and for initial loading to complete. At start it sets up logging,
 * the thread name, tweening and the per-frame event. When the video ends, LoadContextData starts
 * splash progress and registers OnDataReady_. It then either shows a shard picker in OnGUI or goes
 * straight to ContinueLoading for guest login and asset start. Data readiness leads to the icons
 * service; its ready event leads to OnIconsReady_, which opens the saved map or room or runs the
 * first-time initialize action.
 */
using Zallanex;
using Zallanex.DataLayer;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Net;
using Zallanex.Services;
using Zallanex.ViewModels.World;
using Ninject;


namespace Zallanex
{
    using global::TalriTec.BasicEvents;
    using global::TalriTec.EventModel;
    using global::TalriTec.EventModelUtils;
    using global::TalriTec.FancyAmf;
    using global::TalriTec.FancyTools;
    using global::TalriTec.Infrastructure;
    using global::TalriTec.JsTree;
    using global::TalriTec.Mvvm;
    using global::TalriTec.Net;
    using global::TalriTec.Threading;
    using global::TalriTec.Utils;
    using Holoville.HOTween;
    using System;
    using System.Linq;
    using System.Threading;
    using UnityEngine;

    public class MainPrototypeScript : ViewModelBase
    {
        // Choose ADMINKA in runtime before game starts
        private bool chooseAdminka;
        /// <summary>
        /// A negative value means no deadline has been set yet. OnGUI sets the deadline on its
        /// first pass and sets it back to -1 when the picker closes. For example, a first draw at
        /// Time.time 12.0 gives a deadline of 17.0.
        /// </summary>
        private float chooseAdminkaTimer = -1f;

        /// <summary>
        /// Reused for two loading phases in turn: context data, then GUI icons. Each Stop ends the
        /// phase that is running before a new timer replaces it.
        /// </summary>
        private DebugTimer timer;

        /// <summary>
        /// Properties marked [Inject] are filled by Ninject from its container, not set in this
        /// class.
        /// </summary>
        [Inject] private IGameLogic GameLogic { get; set; }

        [Inject] private JsTreeContext ContextHolder { get; set; }

        [Inject]private MhlAmfTestDataContext DataContext { get; set; }
        [Inject]private IPersistenceService DataPersistence { get; set; }
        [Inject]private INetworkService NetworkService { get; set; }
        [Inject]private IAuthentication Authentication { get; set; }
        [Inject]private TicketService TicketService { get; set; }
        [Inject]private MetricsService MetricsService { get; set; }
        [Inject]private MhlLuasrv LuasrvHolder { get; set; }
        [Inject]private ISplashScreen SplashScreen { get; set; }
        [Inject]private IAssetManager AssetManager { get; set; }
        [Inject]private IUpdateManager UpdateManager { get; set; }
        [Inject]private IConfig Config { get; set; }
        [Inject]private Impact Impact { get; set; }

        /// <summary>
        /// Set in SomeInitialSetups_ and SetupLogger_ respectively. They stay null until OnStart
        /// has run.
        /// </summary>
        private MainUpdate MainUpdateEvent { get; set; }
        private ConsoleLogEvent ConsoleLogEvent { get; set; }
        


        /// <summary>
        /// Runs posted dispatcher tasks first, including the delayed task from OnGameStarted_, then
        /// ticks game logic and tells MainUpdate subscribers. Persistence, network and ticket
        /// services update last in the same frame. MainUpdateEvent must already be set by OnStart,
        /// or the publish fails.
        /// </summary>
        private void Update()
        {
            Dispatcher.Current.Update();
            GameLogic.Update();

            MainUpdateEvent.Publish();

            DataPersistence.Update();
            NetworkService.Update();

            TicketService.Update();
        }

        /// <summary>
        /// Repackages each Unity log message as ConsoleLogEventArgs and publishes it to
        /// ConsoleLogEvent subscribers.
        /// </summary>
        private void OnLogEntry_( string condition, string stackTrace, LogType type )
        {
            ConsoleLogEvent.Publish(new ConsoleLogEventArgs
            { 
                condition = condition,
                stackTrace = stackTrace,
                type = type
            });
        }

        private void SetupLogger_()
        {
            // Hack to ensure AssetBundle class is included into build
            AssetBundle.CreateFromMemory(null);

            // The event is fetched before the log callback is registered below. A message logged
            // in between would otherwise reach OnLogEntry_ with a null event.
            ConsoleLogEvent = GlobalEvents.GetEvent<ConsoleLogEvent>();

            
            // A Logger component is added to this object only when no shared instance exists yet,
            // so a second copy is not created.
            if ( Logger.shared == null )
            {
                this.gameObject.GetOrSet<Logger>();
            }

            Logger.Init();
            Logger.shared.showStats = false;

            Application.RegisterLogCallback( OnLogEntry_ );
        }

        private void SomeInitialSetups_()
        {
            // A .NET thread name can be set only once, and a second assignment throws, so the name
            // is given only when none exists.
            if ( string.IsNullOrEmpty( Thread.CurrentThread.Name ) )
            {
                Thread.CurrentThread.Name = "Main";
            }

            HOTween.Init( true, true, true );
            HOTween.EnableOverwriteManager( true );

            MainUpdateEvent = GlobalEvents.GetEvent<MainUpdate>();
        }

        private void OnGameStarted_()
        {
            Debug.Log("On game started");
            // The work is posted to the dispatcher with a one-second TimeSpan, and the Update
            // above runs it. Each flag is cleared after its impact is invoked, so it fires once
            // per setting. Flush runs only if at least one flag changed.
            Dispatcher.Current.PostTask(() =>
            {
                bool save = false;
                if (DataPersistence.Data.InvokeContentUpdateImpact)
                {
                    Debug.Log("InvokeContentUpdateImpact");
                    DataContext.clientSettings.contentUpdateImpact.InvokeIfSet();
                    DataPersistence.Data.InvokeContentUpdateImpact = false;
                    save = true;
                }
                if (DataPersistence.Data.InvokeClientUpdateImpact)
                {
                    Debug.Log("InvokeClientUpdateImpact");
                    DataContext.clientSettings.clientUpdateImpact.InvokeIfSet();
                    DataPersistence.Data.InvokeClientUpdateImpact = false;
                    save = true;
                }
                if (save)
                {
                    DataPersistence.Flush();
                }
            }
            , TimeSpan.FromSeconds(1));
        }

        protected override void OnAwake()
        {
            Debug.Log("Main prototype awaken");

            // LoadContextData drives the rest of the loading chain. OnGameStarted_ handles the
            // pending update impacts.
            EventAggregator.GetEvent<PlayingLogoVideoCompleted>().Subscribe(LoadContextData);
            EventAggregator.GetEvent<InitialLoadingCompleteEvent>().Subscribe(OnGameStarted_);
        }

        protected override void OnDestruction()
        {
            // The null check keeps destruction from throwing when the persistence property was
            // never filled.
            if ( DataPersistence != null )
            {
                DataPersistence.Flush();
            }
        }

        protected override void OnStart()
        {
            SetupLogger_();
            SomeInitialSetups_();
        }

        private void LoadContextData( PlayingLogoVideoCompletedArgs obj )
        {
            // Unsubscribing here makes the load run once, even if the video event is published
            // again.
            this.EventAggregator.GetEvent<PlayingLogoVideoCompleted>().Unsubscribe(LoadContextData);
            System.Log.Info("Adminka url: {0}", Config.DataUrl);
            timer = new DebugTimer("Load context data");
            // Progress total is TotalTypes plus 140 steps, and each downloaded file below adds
            // one. For example, 60 types give a total of 200.
            SplashScreen.BeginLoading(DataContext.TotalTypes + 140, PlayfieldStateType.CityMap );

           

            DataContext.FileDownloadedEvent += ( sender, e ) => 
            { 
                SplashScreen.UpdateProgress( 1 );
            };

            // OnDataReady_ is registered before login and asset loading begin in ContinueLoading.
            DataContext.LazyCallOnDataReady( OnDataReady_ );

            bool isEditor = MhlUtils.ShowRuntimeDebuggingTools;
            // With debugging tools enabled, loading pauses here until the OnGUI picker closes and
            // calls ContinueLoading itself.
            if( isEditor )
            {
                chooseAdminka = true;
            }
            else
            {
                ContinueLoading();
            }
        }

        private void ContinueLoading()
        {
            // Both a failed ping and a connection error trigger another guest login. The handlers
            // are added each time this method runs, and the paths shown run it once.
            GlobalEvents.GetEvent<PingFailedEvent>().Subscribe((args) =>
            {
                Debug.LogWarning("ping failed, reconnect: " + args.error);
                Authentication.LoginGuest();
            });
            GlobalEvents.GetEvent<ConnectionErrorEvent>().Subscribe((args) =>
            {
                Debug.LogWarning("connection error, reconnect: " + args.error);
                Authentication.LoginGuest();
            });
            // An exception from the first login is only logged, so asset loading still starts.
            try
            {
                Authentication.LoginGuest();
            }
            catch(Exception e)
            {
                Debug.LogWarning("Authentication.LoginGuest exception: " + e.ToString());
            }

            AssetManager.Start();
        }

        private void OnGUI()
        {
            // Draws a centred 200 by 200 box with one button per available shard, and marks the
            // current data URL with an arrow. A click sets that URL and closes the box. Otherwise
            // it closes itself five seconds after its first draw and keeps the current URL. On a
            // 1920-wide screen the box starts at x 860.
            if(chooseAdminka)
            {
                bool close = false;
                GUILayout.BeginArea(new Rect((Screen.width - 200) / 2, (Screen.height - 200) / 2f, 200, 200));
                GUI.Box(new Rect(0, 0, 200, 200), String.Format("Choose Adminka ({0:0.0}):", chooseAdminkaTimer - Time.time));

                GUILayout.BeginVertical();
                GUILayout.Label(String.Empty);
                MhlSettings.DataUrls.AvailableShards.ToList().ForEach((a) =>
                {
                    if(GUILayout.Button(a + (FancySettingsProvider.Settings.DataUrl.ValueOrDefault() == a ? " <--" : String.Empty), GUILayout.ExpandHeight(true)))
                    {
                        GlobalCommands.SetDataUrl.Execute(a);
                        close = true;
                    }
                });
                GUILayout.EndVertical();
                GUILayout.EndArea();

                if(chooseAdminkaTimer < 0)
                {
                    chooseAdminkaTimer = Time.time + 5f;
                }

                if(Time.time >= chooseAdminkaTimer)
                {
                    close = true;
                }

                // Clearing chooseAdminka first means ContinueLoading runs only once, even though
                // OnGUI is called several times per frame.
                if(close)
                {
                    chooseAdminka = false;
                    chooseAdminkaTimer = -1;
                    ContinueLoading();
                }
            }
        }

        private void OnDataReady_()
        {
            // Ends the context data phase; a new timer then measures the icon phase.
            timer.Stop();

            timer = new DebugTimer("Download gui icons");

            // OnIconsReady_ is subscribed before the icons service is bound and resolved, so a
            // ready event raised while the service is being created still reaches it.
            EventAggregator.GetEvent<StatisticsServiceReadyEvent>().Subscribe(OnIconsReady_);
            NiftyInsert.Container.Bind<IGuiIconsService>().To<GuiIconsService>().InSingletonScope();
            NiftyInsert.Get<IGuiIconsService>();

            EventAggregator.GetEvent<DataReadyEvent>().Publish();
            EventAggregator.GetEvent<LoadSceneTriggerDataReadyEvent>().Publish();

            NiftyInsert.Get<IAudioManager>().PlayMusicByCode( DataContext.gameSettings.loadingMusic );
        }

        private void OnIconsReady_()
        {
            timer.Stop();
            var data = DataPersistence.Data;

            // A saved map takes priority over a saved room. With MapId 0 and RoomId 7,
            // EnterRoom(7) runs. When both are 0, the game-settings initialize action runs
            // instead.
            if (data.MapId != 0)
            {
                Impact.OpenMap();
            }
            else
            if (data.RoomId != 0)
            {
                Impact.EnterRoom(data.RoomId);
            }
            else
            {
                DataContext.gameSettings.onInitialize.InvokeIfSet();
            }
        }


        private void OnApplicationQuit()
        {
            // Releases the update manager when the application quits.
            UpdateManager.Dispose();
        }
    }
}
