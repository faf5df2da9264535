/*
 * Sets up an injection container for the editor and starts its data and asset loading. It uses
 * fake update and persistence services, plus editor-only config, asset-manager and data-context
 * bindings. Awake builds the kernel and Start calls StartupEverything. That method registers one
 * ready-callback with each of two data contexts, then posts the asset managers' startup to the
 * dispatcher. HandleDataReadyEvent counts the callbacks and publishes DataReadyEvent once both
 * contexts have reported. Update pumps the dispatcher each frame.
 */
using System;
using TalriTec.EventModel;
using TalriTec.FancyAmf;
using TalriTec.Infrastructure;
using TalriTec.JsTree;
using TalriTec.Threading;
using TalriTec.Utils;
using Zallanex;
using Zallanex.Commands;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.JsTree;
using Zallanex.Datalayer;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Managers;
using Zallanex.Models;
using Zallanex.Services;
using Zallanex.ViewModels;
using Zallanex.ViewModels.World;
using Ninject;
using Ninject.Activation;
using UnityEngine;
using PersistenceService = Zallanex.DataLayer.Persistence.PersistenceService;
using Quaternion = UnityEngine.Quaternion;
using Vector3 = UnityEngine.Vector3;
using Zallanex.Net;

namespace Zallanex.Infrastructure {
    public class PrioritySetupServiceEditor : MonoBehaviour {
        const string amfLoad_ = "amf";

        private IKernel kernel_ = null;

        /// <summary>
        /// Binds the same script-tree types as the runtime setup, but without persistence or a
        /// registry config. Here persistence is bound to a fake in SetupIoC instead.
        /// </summary>
        private void SetupJsTreeContext_() {
            kernel_.Bind<IJsTreeRegistry>().To<JsTreeExecutionRegistry>().InSingletonScope();

            kernel_.Bind<Impact>().ToSelf().InSingletonScope();
            kernel_.Bind<Value>().ToSelf().InSingletonScope();
            kernel_.Bind<Generic>().ToSelf().InSingletonScope();
            kernel_.Bind<Condition>().ToSelf().InSingletonScope();
            kernel_.Bind<ITriggerRegistry>().To<TriggersRegistry>().InSingletonScope();

            kernel_.Bind<JsTreeContext>().ToSelf().InSingletonScope();
        }

        private void SetupIoC() {
            // Unlike the runtime setup, the kernel goes only to NiftyInsert; no static Container
            // is set.
            kernel_ = new ZallanexKernel(new ZallanexNinjectSettings());
            NiftyInsert.Container = kernel_;

            SetupOther_();

            kernel_.Bind<IPrefabManager>().To<PrefabManager>().InSingletonScope();
            kernel_.Bind<IProjectionService>().To<ProjectionService>().InSingletonScope();
            kernel_.Bind<ISceneInput>().To<SceneInputHack>().InSingletonScope();

            kernel_.Bind<ISpriteManager>().To<SpriteManager>().InSingletonScope();
            kernel_.Bind<IEditorConfig>().To<EditorConfigurationService>().InSingletonScope();
            kernel_.Bind<IConfig>().To<ConfigurationService>().InSingletonScope();
            kernel_.Bind<IEventAggregator>().To<EventAggregator>().InSingletonScope();
            kernel_.Bind<IDispatcher>().To<Dispatcher>().InSingletonScope();
            kernel_.Bind<IAssetManager>().To<AssetManager>().InSingletonScope();
            kernel_.Bind<IEditorAssetManager>().To<EditorAssetManager>().InSingletonScope();
            kernel_.Bind<IGameLogic>().To<GameLogic>().InSingletonScope();

            kernel_.Bind<IAssetParser>().To<AssetParser>();

            kernel_.Bind<IAuthentication>().To<AuthenticationService>().InSingletonScope();
            // The update manager and persistence use fake implementations in this editor setup.
            kernel_.Bind<IUpdateManager>().To<FakeUpdateManager>().InSingletonScope();
            kernel_.Bind<IPersistenceService>().To<FakePersistenceService>().InSingletonScope();

            SetupJsTreeContext_();

            kernel_.Bind<IHeroView>().To<CharacterDummyViewModel>().InSingletonScope();
            kernel_.Bind<IAssetStorage>().To<StandaloneAssetsStorage>().InSingletonScope();

            kernel_.Bind<IFollowupService>().To<FollowupService>().InSingletonScope();
            kernel_.Bind<IFollowupGuide>().To<FollowupGuide>().InSingletonScope();

            kernel_.Bind<ZallanexAmfTestDataContext>().To<ZallanexAmfTestDataContext>().InSingletonScope();
            kernel_.Bind<ZallanexEditorAmfDataContext>().To<ZallanexEditorAmfDataContext>().InSingletonScope();
            
            // Always binds the Android payment service; there is no debug-build switch here.
            kernel_.Bind<IPaymentService>().To<AndroidPaymentService>().InSingletonScope();
            kernel_.Bind<IContextSalesHelper>().To<ContextSalesHelper>().InSingletonScope();

            kernel_.Bind<ZallanexLuasrv>().ToSelf().InSingletonScope();

            //extra setup complex bindings
            SetupPathfinding_();
            SetupVideoPlayer_();
        }

        private void SetupPathfinding_() {
            kernel_.Bind<ICoordinateConverter>().To<SimpleTileConverter>().InSingletonScope();
            kernel_.Bind<IPathHeuristic>().ToConstant(new ManhattanHeuristic(10f));
            kernel_.Bind<IPathfinder>().To<AStarPathfinder>();
        }

        /// <summary>
        /// contextLoaded counts ready callbacks. contextCount must equal the number of contexts
        /// that SetupDataContext_ registers with, which is currently two.
        /// </summary>
        private int contextLoaded = 0;
        private int contextCount = 2;

        /// <summary>
        /// Both contexts get the same HandleDataReadyEvent callback, so neither can publish the
        /// ready event alone.
        /// </summary>
        private void SetupDataContext_() {

            DebugService.LogTime("Done video playback");

            var dataContext = kernel_.Get<ZallanexAmfTestDataContext>();

            if(dataContext == null) {
                throw new NotImplementedException("Data setup for non ZallanexAmfTestDataContext is not implemented");
            }

            dataContext.LazyCallOnDataReady(HandleDataReadyEvent);

            DebugService.LogTime("Done video playback");

            var editorDataContext = kernel_.Get<ZallanexEditorAmfDataContext>();

            if(editorDataContext == null) {
                throw new NotImplementedException("Data setup for non ZallanexAmfTestDataContextEditor is not implemented");
            }

            editorDataContext.LazyCallOnDataReady(HandleDataReadyEvent);
        }

        /// <summary>
        /// Example: the first callback raises the count to 1 and does nothing; the second raises it
        /// to 2 and publishes DataReadyEvent. A third call would reach 3 and not publish again.
        /// </summary>
        private void HandleDataReadyEvent() {
            contextLoaded++;
            
            if(contextLoaded == contextCount) {
                var eventAggregate = kernel_.Get<IEventAggregator>();
                eventAggregate.GetEvent<DataReadyEvent>().Publish();
                DebugService.LogTime("Data ready");
            }
        }

        private void SetupVideoPlayer_() {
            kernel_.Bind<IVideoPlayer>().To<AndroidVideoPlayer>();
        }

        private void SetupOther_() {
            kernel_.Bind<ISettingsService>().To<LocalSettingsService>();
        }

        void Awake() {
            DebugService.LogTime("Initial startup");
            SetupIoC();
            DebugService.LogTime("Complete injection setup");
            SetupGraphics_();
            DebugService.LogTime("Complete graphics setup");


            Debug.Log("Priority setup complete");
        }

        void Start() {
            // Runs after Awake, so the kernel and all bindings exist by the time the data contexts
            // are resolved.
            StartupEverything();
        }

        void SetupGraphics_() {
            Application.targetFrameRate = 60;
        }

        /// <summary>
        /// The data callbacks are registered first. The asset managers are not started right away:
        /// their startup is posted to the dispatcher and runs when it is pumped.
        /// </summary>
        public void StartupEverything() {
            SetupDataContext_();

            Dispatcher.Current.PostTask(delegate {
                kernel_.Get<IAssetManager>().Start();
                kernel_.Get<IEditorAssetManager>().Start();
            });
        }


        // Update is called once per frame
        void Update() {
            // The delegate posted in StartupEverything waits on the dispatcher, and this file
            // drives the dispatcher only from here, once per frame.
            Dispatcher.Current.Update();
        }
    }
}
