/*
 * Exposes game actions to the JsTree scripting registry under the string names in its JsTreeMethod
 * attributes. Each method works the same way: look up static definitions in the generated data
 * context, update the persisted player state and mark it dirty, then publish an event for other
 * systems to act on. Some methods only publish a UI event, and the composite ones (cond, set,
 * random, delayedImpact) call nested JsTree methods with the registry's current context. Most
 * methods catch and log their own exceptions, so a failing action does not stop the script that
 * called it.
 */
using System;
using System.Collections.Generic;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;
using UnityEngine;
using System.Linq;
using TalriTec.Extensions;
using TalriTec.JsTree;
using TalriTec.Infrastructure;
using TalriTec.Utils;
using Zallanex.Events;
using Zallanex.DataLayer.Persistence;
using Zallanex.DataLayer.Amf;
using Zallanex.Infrastructure;

namespace Zallanex.DataLayer.JsTree
{
    /// <summary>
    /// Registered under the name "impact", so scripts reach these methods through that object in
    /// the JsTree registry.
    /// </summary>
    [JsTreeClass("impact")]
    public class Impact : IInitializable
    {
        /// <summary>
        /// Used to register this object and to supply the Context passed to nested JsTree methods
        /// when they are invoked.
        /// </summary>
        private IJsTreeRegistry registry_;
        private IGameLogic gameLogic_;
        private TalriTec.EventModel.IEventAggregator eventAggregator_;
        /// <summary>
        /// Definition tables (steps, dialogs, works, roomVisuals, npcs, minigames, gameSettings)
        /// read by most methods; it comes in through the constructor.
        /// </summary>
        private ZallanexAmfTestDataContext context_;
        /// <summary>
        /// Holds the mutable player state; each method that changes it calls Dirty() afterwards.
        /// </summary>
        private IPersistenceService persistenceService_;
        private IAssetManager assetManager_;

        [Inject]
        Impact(IJsTreeRegistry registry,
               TalriTec.EventModel.IEventAggregator eventAggregator,
               ZallanexAmfTestDataContext context,
               IPersistenceService persistence,
               IGameLogic gameLogic,
               IAssetManager assetManager)
        {
            persistenceService_ = persistence;
            context_ = context;
            eventAggregator_ = eventAggregator;
            registry_ = registry;
            gameLogic_ = gameLogic;
            assetManager_ = assetManager;
        }

        /// <summary>
        /// Same type as context_ but set by property injection; only RecheckNpcAvailability and
        /// DoImpact read from it.
        /// </summary>
        [Inject]
        ZallanexAmfTestDataContext dataContext { get; set; }

/// <summary>
/// Ninject calls this after construction and injection, so the object is registered only once every
/// dependency, including the injected property, has been set.
/// </summary>
public void Initialize()
        {
            registry_.RegisterJsTreeObject(this);
        }

        [JsTreeMethod("recheckAvailablility")]
        public void RecheckNpcAvailability(int npcId)
        {
            try
            {
                // An unknown npcId throws here, so no event is published and the catch block logs
                // the failure.
                var npc = dataContext.npcs[npcId];
                eventAggregator_.GetEvent<NpcRecheckAvailabilityEvent>().Publish(new NpcRecheckAvailabilityEventArgs(npc));
            }
            catch (Exception e)
            {
                Log.Error("Unable to recheck npc availability for npc [{0}]:\n {1}", npcId, e.FullMessage());
            }
        }

        [JsTreeMethod("applyStep")]
        public void ApplySteps(int[] stepIds)
        {
            // StepsData maps a step id to its completion flag; it is changed in place while the
            // loop runs.
            var stepsData = persistenceService_.Data.StepsData;
            var ids = new List<int>(stepIds.Length);
            foreach(var stepId in stepIds)
            {
                // Any id already in StepsData is skipped, whether its flag is true or false. A
                // repeated id in the same array is also skipped, because the first copy was added
                // below.
                if(stepsData.ContainsKey(stepId))
                {
                    continue;
                }
                var step = context_.steps[stepId];
                // A step with no requiredSteps passes. Otherwise every required key must be
                // present in StepsData with a true flag.
                if (!step.requiredSteps.ToOptional().Map(x => x.All(y => stepsData.ContainsKey(y.Key) && stepsData[y.Key])).ValueOr(true))
                {
                    continue;
                }
                // A step is blocked if any of its denySteps is present with a true flag; with no
                // denySteps it is not blocked.
                if(step.denySteps.ToOptional().Map(x => x.Any(y => stepsData.ContainsKey(y.Key) && stepsData[y.Key])).ValueOr(false))
                {
                    continue;
                }
                ids.Add(stepId);
                // The step is marked done right away, so later ids in the same call see it. For
                // example, with stepIds [5, 7] where step 7 requires 5, both are applied; with [7,
                // 5], step 7 is skipped.
                stepsData[stepId] = true;
            }
            stepIds = ids.ToArray();
            // If nothing passed the filters, no event is published.
            if (stepIds.Length <= 0)
            {
                return;
            }
            // The level and timestamp are read once and shared by the whole batch of steps that
            // passed.
            var level = gameLogic_.GetStatistic(Stats.SuperLevel).Value;
            var ts = TimeUtils.GetCurrentTimestamp();
            Debug.Log("applySteps count = " + stepIds.Length + ", elements " + string.Join(",", Array.ConvertAll(stepIds, x => x.ToString())));
            // A single event carries all accepted ids, in input order. Any exception from its
            // subscribers is logged with the id list.
            Exceptions.TryFilterCatch(() => eventAggregator_.GetEvent<ApplyStepsEvent>().Publish(new ApplyStepsEventArgs(stepIds, ts, level)), 
                                  Exceptions.All,
                                 (ex) => Log.Error("Unable to apply steps {0}, \n{1}", string.Join(",", Array.ConvertAll(stepIds, x => x.ToString())), ex.FullMessage())
                                                );
        }

        [JsTreeMethod("doImpact")]
        public void DoImpact(int impactId)
        {
            Impacts impact = null;
            // An unknown id only logs a warning. A known impact runs its stored method with the
            // registry context through InvokeIfSet.
            if(dataContext.impacts.TryGetValue(impactId, out impact))
            {
                impact.impact.InvokeIfSet(registry_.Context);
            }
            else
            {
                Log.Warning("Trying to execute impact [{0}] but it doesn't exist", impactId);
            }
        }

        [JsTreeMethod("delayedImpact")]
        public void DelayedImpact(TalriTec.FancyAmf.JsTreeMethod impact, double delay)
        {
            // Runs the nested method at once with the current registry context.
            impact.Invoke(registry_.Context);
        }

        [JsTreeMethod("phoneIncomingCall")]
        public void PhoneIncommingCall(int dialogId)
        {
            // An unknown dialogId throws in the indexer inside the lambda, and the filter logs it.
            Exceptions.TryFilterCatch(() => eventAggregator_.GetEvent<IncomingCallEvent>().Publish(new IncomingCallEventArgs(context_.dialogs[dialogId], sms:false))
                                     ,Exceptions.All,
                                     ex => Log.Error("Unable to start phone call with dialog {0},\n{1}", dialogId,  ex.FullMessage()));
        }

        [JsTreeMethod("phoneIncomingSms")]
        public void PhoneIncommingSms(int dialogId)
        {
            // Publishes the same IncomingCallEvent as the call variant, with sms set to true.
            Exceptions.TryFilterCatch(() => eventAggregator_.GetEvent<IncomingCallEvent>().Publish(new IncomingCallEventArgs(context_.dialogs[dialogId], sms: true))
                                     , Exceptions.All,
                                     ex => Log.Error("Unable to start sms with dialog {0},\n{1}", dialogId, ex.FullMessage()));
            Log.Error("Incomming sms not implemented");
        }

        [JsTreeMethod("setRoomEnabled")]
        public void SetRoomEnabled(int roomId, bool isEnabled)
        {
            Exceptions.TryFilterCatch(() =>
            {
                RoomData roomData = null;
                // When the room has no persisted record yet, a new one is created and stored under
                // roomId, so the Enabled flag that follows is always kept.
                if(persistenceService_.Data.RoomsData.ContainsKey(roomId))
                {
                    roomData = persistenceService_.Data.RoomsData[roomId];
                }
                else
                {
                    roomData = new RoomData();
                    roomData.RoomId = roomId;
                    persistenceService_.Data.RoomsData[roomId] = roomData;
                }
                roomData.Enabled = isEnabled;
                persistenceService_.Dirty();
            }, 
            Exceptions.All,
            ex => Log.Error("Unable to change room enabled for room {0} to {1},\n{2}", roomId, isEnabled, ex.FullMessage()));
        }

        [JsTreeMethod("enterRoom")]
        public void EnterRoom(int roomId)
        {
            // The room is entered only when the command reports it can run for this id; otherwise
            // nothing happens.
            if (GlobalCommands.ShowRoom.CanExecute(roomId))
            {
                GlobalCommands.ShowRoom.Execute(roomId);
            }
        }

        [JsTreeMethod("openMap")]
        public void OpenMap()
        {
            // The map to show comes from the game settings, not from the script.
            int mapId = context_.gameSettings.currentMapId;
            if (GlobalCommands.ShowMap.CanExecute(mapId))
            {
                GlobalCommands.ShowMap.Execute(mapId);
            }
        }

        [JsTreeMethod("playComics")]
        public void PlayComics(int comicsId)
        {
            if (GlobalCommands.PlayComics.CanExecute(comicsId))
            {
                GlobalCommands.PlayComics.Execute(comicsId);
            }
        }

        [JsTreeMethod("activateWork")]
        public void ActivateWork(int workId)
        {
            try
            {
                (persistenceService_.Data.GetWorkData(workId)).Disabled = false;
                persistenceService_.Dirty();

                var work = context_.works[workId];
                // Subscribers get the work definition, not its persisted record.
                eventAggregator_.GetEvent<ActivateWorkEvent>().Publish(new ActivateWorkEventArgs{ Work = work});
            }
            catch(Exception e)
            {
                Log.Error(e.FullMessage());
            }
        }

        [JsTreeMethod("deactivateWork")]
        public void DeactivateWork(int workId)
        {
            try
            {
                (persistenceService_.Data.GetWorkData(workId)).Disabled = true;
                persistenceService_.Dirty();

                var work = context_.works[workId];
                eventAggregator_.GetEvent<DeactivateWorkEvent>().Publish(new DeactivateWorkEventArgs{ Work = work});
            }
            catch(Exception e)
            {
                Log.Error(e.FullMessage());
            }
        }


        [JsTreeMethod("changeAdminka")]
        public void ChangeAdminkaUrl(string newUrl)
        {
            // Saved in persistent data and marked dirty so the new value is written out.
            persistenceService_.Data.AdminkaUrl = newUrl;
            persistenceService_.Dirty();
            Log.Warning("New adminka url is set from impact: http://{0}", newUrl);
        }

        [JsTreeMethod("enableAdminMode")]
        public void EnableAdminMode(bool enabled)
        {
            // Sets the flag on the persisted data.
            persistenceService_.Data.AdminModeEnabled = enabled;
            Log.Warning("AdminModeEnabled = {0}", enabled);
        }

        [JsTreeMethod("workCooldown")]
        public void ChangeWorkCooldownState(int workId, bool cooldownDisabled)
        {
            try
            {
                // The definition is looked up first, so an unknown workId throws before any
                // persisted state changes.
                var work = context_.works[workId];
                persistenceService_.Data.GetWorkData(workId).CooldownDisabled = cooldownDisabled;
                persistenceService_.Dirty();

                eventAggregator_.GetEvent<WorkUpdatedEvent>().Publish(new WorkUpdateEventArgs(work, cooldownDisabled));
            }
            catch(Exception e)
            {
                Log.Error("Unable to chagne work cooldown for work {0}:\n{1}", workId, e.FullMessage());
            }
        }               

        [JsTreeMethod("hideAndDisableObject")]
        public void HideAndDisableObject(int roomVisualId)
        {
            // Hides and disables in one call.
            SetRoomVisualVisibleAndEnabledHelper_(roomVisualId, false, false);
        }

        [JsTreeMethod("showAndActivateObject")]
        public void ShowAndEnableObject(int roomVisualId)
        {
            SetRoomVisualVisibleAndEnabledHelper_(roomVisualId, true, true);
        }

        /// <summary>
        /// Looks up the visual before changing the world object record, so an unknown id throws
        /// before any state changes. Visible and active map to the inverted Hidden and Disabled
        /// flags, and both change events are published, visibility first.
        /// </summary>
        private void SetRoomVisualVisibleAndEnabledHelper_(int roomVisualId, bool isVisible, bool isActive)
        {
            try
            {
                var roomVisual = context_.roomVisuals[roomVisualId];
                var objectData = persistenceService_.Data.GetWorldObject(roomVisualId);
                objectData.Hidden = !isVisible;
                objectData.Disabled = !isActive;
                persistenceService_.Dirty();

                eventAggregator_.GetEvent<IsometricObjectVisibilityChangedEvent>()
                 .Publish(new IsometricObjectVisibilityChangedEventArgs(roomVisual, isVisible));
                eventAggregator_.GetEvent<IsometricObjectEnabledChangedEvent>()
                                         .Publish(new IsometricObjectEnabledChangedEventArgs(roomVisual, isActive));
            }
            catch (Exception e)
            {
                Log.Error("Unable to set room asset [{0}] visible and active:\n{1}", 
                          roomVisualId, e.FullMessage());
            }
        }

        [JsTreeMethod("setRoomAssetIsVisibile")]
        public void SetRoomAssetIsVisible(int roomAssetId, bool isVisible)
        {
            try
            {
                // As in the helper, an unknown id fails here before the Hidden flag is written.
                var roomVisual = context_.roomVisuals[roomAssetId];
                var objectData = persistenceService_.Data.GetWorldObject(roomAssetId);
                objectData.Hidden = !isVisible;
                persistenceService_.Dirty();

                eventAggregator_.GetEvent<IsometricObjectVisibilityChangedEvent>()
                                        .Publish(new IsometricObjectVisibilityChangedEventArgs(roomVisual, isVisible));
            }
            catch (Exception e)
            {
                Log.Error("Unable to set room asset {0} visible:\n{1}", 
                          roomAssetId,
                          e.FullMessage());
            }
        }

        [JsTreeMethod("setRoomAssetIsEnabled")]
        public void SetRoomAssetIsEnabled(int roomAssetId, bool isEnabled)
        {
            try
            {
                // Only Disabled changes here; Hidden is left as it was.
                var roomVisual = context_.roomVisuals[roomAssetId];
                var objectData = persistenceService_.Data.GetWorldObject(roomAssetId);
                objectData.Disabled = !isEnabled;
                persistenceService_.Dirty();
                eventAggregator_.GetEvent<IsometricObjectEnabledChangedEvent>()
                                .Publish(new IsometricObjectEnabledChangedEventArgs(roomVisual, isEnabled));
            }
            catch(Exception e)
            {
                Log.Error("Unable to set room asset {0} enabled:\n{1}", 
                          roomAssetId,
                          e.FullMessage());
            }
        }

        [JsTreeMethod("startGoalkeeper")]
        public void StartGoalkeeper(int timeout, int puck)
        {
            // Passes timeout and puck through unchanged in the event args.
            eventAggregator_.GetEvent<GoalkeeperStartedEvent>().Publish(new GoalkeeperStartedEventArgs{Timeout = timeout, Puck = puck});
        }

        [JsTreeMethod("startDialog")]
        public void StartDialog(int dialogId)
        {
            try
            {
                //can't call daialog time line method directly cause impact will 
                //work with monobehavior that will be destroyed
                //so we just start dialog
                eventAggregator_.GetEvent<DialogStartEvent>().Publish(new DialogStartEventArgs(context_.dialogs[dialogId]));
            }
            catch (Exception e)
            {
                Log.Error("Unable to start dialog {0}:\n{1}", dialogId, e.FullMessage());
            }
        }

        /// <summary>
        /// Returns its argument unchanged, so a literal number can be used where the tree expects a
        /// value method.
        /// </summary>
        [JsTreeMethod("evalValue")]
        public double EvalValue(double value)
        {
            return value;
        }

        [JsTreeMethod("cond")]
        public void Conditional(bool condition, TalriTec.FancyAmf.JsTreeMethod impact)
        {
            // The nested method runs only when the condition is true; otherwise this call does
            // nothing.
            if(condition)
            {
                impact.Invoke(registry_.Context);
            }
        }

        [JsTreeMethod("ivoid")]
        public void DoNothing()
        {
        }

        /// <summary>
        /// Runs each nested method in array order with one context read up front. An exception from
        /// one method is not caught here, so the methods after it do not run.
        /// </summary>
        [JsTreeMethod("set")]
        public void ImpactsSet(TalriTec.FancyAmf.JsTreeMethod[] impacts)
        {
            var context = registry_.Context;
            foreach(var impact in impacts)
            {
                impact.Invoke(context);
            }
        }

        [JsTreeMethod("random")]
        public void RandomImpact(float probability, TalriTec.FancyAmf.JsTreeMethod impact)
        {
            // Range(0, 100) with int arguments returns 0 to 99, and the impact runs when the roll
            // is at most probability. For example, probability 30 runs on rolls 0 to 30, which is
            // 31 of 100 outcomes; any value of 99 or more always runs, and a negative value never
            // does.
            if(UnityEngine.Random.Range(0, 100) > probability)
            {
                return;
            }
            var context = registry_.Context;
            impact.Invoke(context);
        }

        [JsTreeMethod("showProfile")]
        public void ShowProfile()
        {
            // This toggle event is published with null args.
            eventAggregator_.GetEvent<ToggleProfileWindowEvent>().Publish(null);
        }

        [JsTreeMethod("showInventory")]
        public void ShowInventory()
        {
            eventAggregator_.GetEvent<ToggleInventoryEvent>().Publish(new ToggleInventoryEventArgs());
        }

        [JsTreeMethod("closeSmartphone")]
        public void CloseSmartphone()
        {
            eventAggregator_.GetEvent<CloseSmartphoneEvent>().Publish();
        }

        [JsTreeMethod("toggleVideo")]
        public void ToggleVideo()
        {
            eventAggregator_.GetEvent<ToggleVideoPlayerEvent>().Publish();
        }

        [JsTreeMethod("openShop")]
        public void ShowShop(string shopCode)
        {
            eventAggregator_.GetEvent<ShowShopEvent>().Publish(new ShowShopEventArgs(shopCode));
        }

        [JsTreeMethod("showGiCenter")]
        public void ShowGiCenter()
        {
            // An empty path opens the center without a subpage; the next two methods pass fixed
            // subpaths.
            eventAggregator_.GetEvent<ToggleGiCenterEvent>().Publish(new ToggleGiCenterEventArgs(string.Empty));
        }

        [JsTreeMethod("showGiCenterOnNews")]
        public void ShowGiCenterOnNews()
        {
            eventAggregator_.GetEvent<ToggleGiCenterEvent>().Publish(new ToggleGiCenterEventArgs("/news"));
        }

        [JsTreeMethod("showGiCenterOnSupport")]
        public void ShowGiCenterOnSupport()
        {
            eventAggregator_.GetEvent<ToggleGiCenterEvent>().Publish(new ToggleGiCenterEventArgs("/support/faq"));
        }

		[JsTreeMethod("showPermiumConent")]
        public void ShowPermiumConent()
        {
			eventAggregator_.GetEvent<TogglePremiumContentEvent>().Publish();
        }

        [JsTreeMethod("showTelbezoContent")]
        public void ShowTelbezoContent()
        {
            eventAggregator_.GetEvent<ToggleTelbezoContentEvent>().Publish();
        }

        [JsTreeMethod("playVideo")]
        public void PlayVideo(int videoId)
        {
            Log.Info("playing video #" + videoId);
            // Only the video id is passed; the id is also logged first.
            eventAggregator_.GetEvent<PremiumPlayerEvent>().Publish(new PremiumPlayerEventArgs(){ videoId = videoId });
        }

        [JsTreeMethod("showSaveDialog")]
        public void ShowSaveDialog()
        {
            eventAggregator_.GetEvent<ToggleSaveDialogEvent>().Publish();
        }

        [JsTreeMethod("showNpc")]
        public void ShowNpc(int npcId)
        {
            Exceptions.TryFilterCatch(()=>
            {
                // The npc definition is looked up first, so an unknown id is logged by the
                // NotFatal filter without changing persisted visibility.
                var npc = context_.npcs[npcId];
                persistenceService_.Data.GetNpcData(npcId).Visible = true;
                persistenceService_.Dirty();
                eventAggregator_.GetEvent<NpcVisibilityChangedEvent>()
                                .Publish(new NpcVisibilityChangedEventArgs(npc, true));
            },
            Exceptions.NotFatal, 
            ex => Log.Error("Unable to show npc [{0}]:\n{1}", npcId, ex.FullMessage()));
        }

        [JsTreeMethod("hideNpc")]
        public void HideNpc(int npcId)
        {
            Exceptions.TryFilterCatch(()=>
            {
                // Like ShowNpc, but sets Visible to false and publishes the hidden state.
                var npc = context_.npcs[npcId];
                persistenceService_.Data.GetNpcData(npcId).Visible = false;
                persistenceService_.Dirty();
                eventAggregator_.GetEvent<NpcVisibilityChangedEvent>()
                                .Publish(new NpcVisibilityChangedEventArgs(npc, false));
            },
            Exceptions.NotFatal,
            ex => Log.Error("Unable to hide npc [{0}]:\n{1}", npcId, ex.FullMessage()));
        }

        [JsTreeMethod("showSettings")]
        public void ShowSettings()
        {
            eventAggregator_.GetEvent<ToggleSettingsDialogEvent>().Publish();
        }

        [JsTreeMethod("showContacts")]
        public void ShowContacts()
        {
            eventAggregator_.GetEvent<ShowContactsEvent>().Publish();
        }

        [JsTreeMethod("startMinigame")]
        public void StartMinigame(int minigameId)
        {
            Exceptions.TryFilterCatch(()=>
            {
                // The minigame definition itself is published, with no wrapping event args.
                var minigame = context_.minigames[minigameId];
                eventAggregator_.GetEvent<MinigameStartedEvent>().Publish(minigame);
            },
            Exceptions.NotFatal,
            ex => Log.Error("Unable to start minigame [{0}]:\n{1}", minigameId, ex.FullMessage()));
        }

        [JsTreeMethod("showDebugMenu")]
        public void ShowDebugMenu()
        {
            eventAggregator_.GetEvent<ToggleDebugMenuEvent>().Publish();
        }
    }
}
