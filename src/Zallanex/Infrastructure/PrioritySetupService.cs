/*
 * Builds the game's dependency-injection container when the scene starts, then saves on pause and
 * quit. Awake creates the kernel and publishes it through the static Container property and
 * NiftyInsert. SetupIoC binds services in a fixed order: the splash screen first, then core
 * managers, networking, script-tree types, payments, audio, pathfinding and video. Awake then
 * resolves the persistence service that SaveGame uses. The anti-cheat instance is kept in a field,
 * so Start, OnApplicationPause and OnApplicationQuit can drive it without going back to the
 * kernel.
 */
using System.Threading;
using TalriTec.EventModel;
using TalriTec.FancyAmf;
using TalriTec.Infrastructure;
using TalriTec.JsTree;
using TalriTec.Threading;
using TalriTec.Utils;
using JetBrains.Annotations;
using Zallanex;
using Zallanex.Commands;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.Datalayer;
using Zallanex.Managers;
using Zallanex.Models;
using Zallanex.Net;
using Zallanex.Service;
using Zallanex.Services;
using Zallanex.Utils;
using Zallanex.ViewModels;
using Zallanex.ViewModels.World;
using Ninject;
using Ninject.Activation;
using UnityEngine;
using UnityEngine.UI;
using PersistenceService = Zallanex.DataLayer.Persistence.PersistenceService;
using Quaternion = UnityEngine.Quaternion;
using UnityEngine.CrashLog;
using SystemInfo = UnityEngine.SystemInfo;
using Vector3 = UnityEngine.Vector3;
using Ionic.Zlib;
using Zallanex.DataLayer.Amf;

namespace Zallanex.Infrastructure {
    public class PrioritySetupService : MonoBehaviour {
        const string amfLoad_ = "amf";

        private IKernel kernel_ = null;
        private AntiCheatService anticheatService_ = null;
        private IPersistenceService persistenceService_ = null;

        private ISplashScreen splashScreen_ = null;

        /// <summary>
        /// Static access to the kernel for code that does not get injected. It is assigned in
        /// SetupIoC before any binding is made, so it stays null until Awake has run.
        /// </summary>
        public static IKernel Container {
            get;
            private set;
        }

        /// <summary>
        /// Every binding here is a singleton. This is also where the real PersistenceService is
        /// bound, and Awake resolves it only after SetupIoC returns.
        /// </summary>
        private void SetupJsTreeContext_() {
            kernel_.Bind<IPersistenceService>().To<PersistenceService>().InSingletonScope();

            kernel_.Bind<IJsTreeRegistry>().To<JsTreeExecutionRegistry>().InSingletonScope();
            kernel_.Bind<IJsTreeRegistryConfig>().To<ZallanexJsTreeRegistryConfig>().InSingletonScope();

            kernel_.Bind<Impact>().ToSelf().InSingletonScope();
            kernel_.Bind<Value>().ToSelf().InSingletonScope();
            kernel_.Bind<Generic>().ToSelf().InSingletonScope();
            kernel_.Bind<Condition>().ToSelf().InSingletonScope();
            kernel_.Bind<ITriggerRegistry>().To<TriggersRegistry>().InSingletonScope();


            kernel_.Bind<JsTreeContext>().ToSelf().InSingletonScope();
        }

        private void SetupIoC() {
            // A fresh kernel is created on each Awake and handed to both static holders before
            // anything is bound into it.
            kernel_ = new ZallanexKernel(new ZallanexNinjectSettings());
            Container = kernel_;
            
            NiftyInsert.Container = kernel_;

            kernel_.Bind<ISpriteManager>().To<SpriteManager>().InSingletonScope();
            kernel_.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();

            // Runs before the other bindings. It needs a child named splashScreenCanvas under this
            // object, and it binds the splash screen and the settings service.
            SetupOther_();
            kernel_.Bind<IPrefabManager>().To<PrefabManager>().InSingletonScope();

            kernel_.Bind<IAnimationManager>().To<AnimationManager>().InSingletonScope();

            kernel_.Bind<IProjectionService>().To<ProjectionService>().InSingletonScope();
            kernel_.Bind<ISceneInput>().To<SceneInputHack>().InSingletonScope();
            kernel_.Bind<IConfig>().To<ConfigurationService>().InSingletonScope();
            kernel_.Bind<IDispatcher>().To<Dispatcher>().InSingletonScope();
            kernel_.Bind<IAssetManager>().To<AssetManager>().InSingletonScope();
            kernel_.Bind<IGameLogic>().To<GameLogic>().InSingletonScope();

            // No scope is given, so Ninject builds a new AssetParser on every resolution, unlike
            // the singletons around it.
            kernel_.Bind<IAssetParser>().To<AssetParser>();

            kernel_.Bind<IAuthentication>().To<AuthenticationService>().InSingletonScope();
            kernel_.Bind<INetworkService>().To<NetworkService>().InSingletonScope();
            kernel_.Bind<IUpdateManager>().To<ZallanexUpdateManager>().InSingletonScope();

            SetupJsTreeContext_();

            kernel_.Bind<IHeroView>().To<CharacterDummyViewModel>().InSingletonScope();
            kernel_.Bind<TicketService>().ToSelf().InSingletonScope();
            kernel_.Bind<MetricsService>().ToSelf().InSingletonScope();
            kernel_.Bind<PaymentValidationService>().ToSelf().InSingletonScope();
            kernel_.Bind<IAssetStorage>().To<StandaloneAssetsStorage>().InSingletonScope();

            kernel_.Bind<IFollowupService>().To<FollowupService>().InSingletonScope();
            kernel_.Bind<IFollowupGuide>().To<FollowupGuide>().InSingletonScope();

            kernel_.Bind<ZallanexAmfTestDataContext>().To<ZallanexAmfTestDataContext>().InSingletonScope();

            // The concrete type is resolved now through Ninject's implicit self-binding, so the
            // field is set for Start, pause and quit. The constant binding makes every later
            // request get this same instance.
            anticheatService_ = kernel_.Get<AntiCheatService>();
            kernel_.Bind<AntiCheatService>().ToConstant(anticheatService_);
            
            kernel_.Bind<IPaymentHandler>().To<PaymentHandler>();
            // The debug payment service is used only when both flags are true. Any other
            // combination gets the Android service.
            if (ZallanexUtils.ShowRuntimeDebuggingTools && ZallanexUtils.IsDevelopmentBuild) {
                kernel_.Bind<IPaymentService>().To<DebugPaymentService>().InSingletonScope();
            } else {
                kernel_.Bind<IPaymentService>().To<AndroidPaymentService>().InSingletonScope();
            }
            kernel_.Bind<IContextSalesHelper>().To<ContextSalesHelper>().InSingletonScope();

            kernel_.Bind<GuiResolutionManager>().To<GuiResolutionManager>().InSingletonScope();

            // Requires a scene object named _AudioManager. If it is missing, Find returns null and
            // GetComponent throws, which aborts the rest of SetupIoC.
            kernel_.Bind<IAudioManager>().ToConstant(GameObject.Find("_AudioManager").GetComponent<AudioManager>());

            //extra setup complex bindings
            SetupPathfinding_();
            SetupVideoPlayer_();
        }

        /// <summary>
        /// Unity passes true on pause and false on resume, and both cases end in a blocking save.
        /// Until SetupIoC has created the anti-cheat service, this returns early and does not save.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus) {
            if(anticheatService_ == null) {
                return;
            }

            if(pauseStatus) {
                anticheatService_.OnApplicationPaused();
            } else {
                anticheatService_.OnApplicationUnpaused();
            }

            SaveGame();
        }

        /// <summary>
        /// Order on quit: notify anti-cheat, stop coroutines (including the validation coroutine
        /// from Start), save, and dispose the dispatcher last.
        /// </summary>
        private void OnApplicationQuit() {
            if(anticheatService_ != null) {
                anticheatService_.OnApplicationQuit();
            }

            StopAllCoroutines();
            SaveGame();
            Dispatcher.Current.Dispose();
        }

        /// <summary>
        /// WaitOne blocks the calling thread until persistence signals completion. Nothing happens
        /// if Awake never reached the line that resolves persistence.
        /// </summary>
        private void SaveGame() {
            if (persistenceService_ != null) {
                persistenceService_.Flush();
                persistenceService_.SaveCompleteEvent.WaitOne();
            }
        }

        private void SetupPathfinding_() {
            kernel_.Bind<ICoordinateConverter>().To<SimpleTileConverter>().InSingletonScope();
            // One heuristic instance is shared by every resolution. The pathfinder has no scope,
            // so a new one is built each time.
            kernel_.Bind<IPathHeuristic>().ToConstant(new ManhattanHeuristic(10f));
            kernel_.Bind<IPathfinder>().To<AStarPathfinder>();
        }

        private void SetupVideoPlayer_() {
            kernel_.Bind<IVideoPlayer>().To<AndroidVideoPlayer>();
        }

        private void SetupOther_() {
            var splashRoot = transform.Find("splashScreenCanvas");

            var splashScreen = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClass_splashScreen, SplashScreenViewModel>(splashRoot);
            // Moving it to first sibling puts it earliest in draw order, so its siblings render
            // over it.
            splashScreen.gameObject.GetComponent<RectTransform>().SetAsFirstSibling();
            kernel_.Bind<ISplashScreen>().ToConstant(splashScreen);

            // On devices that IsSdDevice reports, the splash canvas scaler's reference pixels per
            // unit is raised to 200.
            if (ZallanexUtils.IsSdDevice()) {
                var scaler = splashRoot.GetComponent<CanvasScaler>();
                scaler.referencePixelsPerUnit = 200f;
            }


            kernel_.Bind<ISettingsService>().To<LocalSettingsService>();
        }

        void Awake() {
            // Crash reporting is initialised before the container exists, keyed with the device's
            // unique identifier.
            CrashReporting.Init("YOUR_CRASH_REPORTING_KEY", "1.0.0", UnityEngine.SystemInfo.deviceUniqueIdentifier);

            var dt = new DebugTimer("PrioritySetupService");

            ZallanexUtils.CompilerHints();
            DebugService.LogTime("Initial startup");

            SetupIoC();
            DebugService.LogTime("Complete injection setup");
            SetupGraphics_();
            DebugService.LogTime("Complete graphics setup");

            // Resolved only after all bindings exist. As a singleton it is the same
            // PersistenceService instance that SetupJsTreeContext_ bound.
            persistenceService_ = kernel_.Get<IPersistenceService>();

            new Playfield(gameObject);

            dt.Stop();
        }

        /// <summary>
        /// Unity calls Start after Awake, so the field is already set. The coroutine belongs to
        /// this behaviour, and StopAllCoroutines in OnApplicationQuit ends it.
        /// </summary>
        void Start() {
            if(anticheatService_ != null) {
                StartCoroutine(anticheatService_.ValidateStatisticsCoroutine());
            }
        }

        void SetupGraphics_() {
            // Caps rendering at 60 frames per second.
            Application.targetFrameRate = 60;
        }

        // Update is called once per frame
        void Update() {
        }
    }
}
