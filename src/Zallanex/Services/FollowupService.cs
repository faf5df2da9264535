/*
 * Drives an on-screen follow-up hint that points the player at a room, work, application, quest,
 * NPC, shop item, the map or the smartphone. Each public entry point does the same steps: it stops
 * any running guide, may arm a 20-second timeout, subscribes to game events, stores a closure that
 * redraws the hint, and runs that closure once. Update subscriptions rerun the stored closure
 * whenever one of their events fires. The one completion subscription, filtered to the target,
 * tears everything down through StopGuide_. The disabled setting lives in persisted data, so it is
 * kept across sessions.
 */
using System;
using System.Collections.Generic;
using TalriTec.EventModel;
using TalriTec.JsTree;
using TalriTec.Threading;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;

namespace Zallanex.Services
{
    [JsTreeClass("impact")]
    public class FollowupService : IFollowupService
    {
        /// <summary>
        /// Ninject selects this constructor. The Elapsed handler is attached once here and serves
        /// every guide, because the same timer is reused. It posts StopGuide_ to Dispatcher.Current
        /// instead of calling it directly, since System.Timers.Timer raises Elapsed on a
        /// thread-pool thread.
        /// </summary>
        [Inject]
        public FollowupService(IFollowupGuide followupGuide, IEventAggregator eventAggregator, IPersistenceService persistenceService)
        {
            guide_ = followupGuide;
            eventAggregator_ = eventAggregator;
            persistenceService_ = persistenceService;
            smhTimeout_.Elapsed += (sender, e) => Dispatcher.Current.PostTask(StopGuide_);
        }

        /// <summary>
        /// StopGuide_ clears this, and no code in this class sets it to true or reads it.
        /// </summary>
        public bool LockByQuest { get; set; }

        /// <summary>
        /// Public way to end whatever guide is running. It is harmless when none is active.
        /// </summary>
        public void ResetSmh()
        {
            StopGuide_();
        }

        public bool IsEnabled
        {
            // Stored inverted, so a default false SmhDisabled means the guide is enabled.
            get { return !persistenceService_.Data.SmhDisabled; }
            set
            {
                // Disabling ends the current guide immediately. Enabling restarts nothing, so a
                // new guide must be requested.
                if (!value)
                {
                    StopGuide_();
                }

                persistenceService_.Data.SmhDisabled = !value;
            }
        }

        public Action CurrentGuide
        {
            get { return currentGuide_; }
            set
            {
                // Wraps the assigned action so that each call checks IsEnabled first. Reading the
                // property back returns the wrapper, not the action that was assigned. Null stays
                // null, so a null check still means that no guide is active. When disabled, an
                // entry point still subscribes and arms the timer, but its hint is never drawn.
                currentGuide_ = value == null
                ? null
                : () =>
                {
                    if (IsEnabled && value != null)
                        value();
                };
            }
        }

        /// <summary>
        /// Undoes everything an entry point set up. Clearing CurrentGuide last means that late
        /// update events find nothing to rerun. It can be called with no guide active: the
        /// subscription list is empty and stopping an idle timer does nothing.
        /// </summary>
        private void StopGuide_()
        {
            LockByQuest = false;
            Unsubscribe_();
            guide_.HideSmh();
            smhTimeout_.Stop();
            CurrentGuide = null;
        }

        private void Prepare_(SmhFlags flags)
        {
            // Only an existing guide is stopped, so the first guide skips the teardown.
            if (CurrentGuide != null)
            {
                StopGuide_();
            }
            // Guides with BLOCK_UI get no timeout and last until completion, ResetSmh or
            // disabling. Any other guide ends itself after 20000 ms, that is 20 seconds, through
            // the Elapsed handler.
            if (!flags.HasFlag(SmhFlags.BLOCK_UI))
            {
                smhTimeout_.Interval = 20000;
                smhTimeout_.Start();
            }
        }

        /// <summary>
        /// Zero flags never contain BLOCK_UI, so this overload always arms the 20-second timeout.
        /// </summary>
        private void Prepare_()
        {
            Prepare_((SmhFlags)0);
        }

        /// <summary>
        /// Disposing each token ends its subscription. A fresh list then replaces the old one, so
        /// the disposed tokens are never disposed again.
        /// </summary>
        private void Unsubscribe_()
        {
            foreach (SubscriptionToken token in subscriptions_)
            {
                token.Dispose();
            }
            subscriptions_ = new List<SubscriptionToken>();
        }

        /// <summary>
        /// The handler ignores the event arguments and only reruns the stored closure. It does this
        /// on the UI thread, so the hint is redrawn wherever the game state moved. The token is
        /// kept so that Unsubscribe_ can end it later.
        /// </summary>
        private void CreateUpdateSubscription_<E, P>() where E : CompositeEvent<P>, new()
        {
            SubscriptionToken token = eventAggregator_.GetEvent<E>().Subscribe(
                (P args) =>
                {
                    if (CurrentGuide != null)
                    {
                        CurrentGuide();
                    }
                },
                ThreadOption.UIThread
            );
            subscriptions_.Add(token);
        }

        /// <summary>
        /// Passes a null filter. GuideToAnyActiveWork uses this form for RoomCompleteEvent.
        /// </summary>
        private void CreateCompleteSubscription_<E, P>() where E : CompositeEvent<P>, new()
        {
            CreateCompleteSubscription_<E, P>(null);
        }

        /// <summary>
        /// The filter decides which event counts as reaching the target. For example, in
        /// GuideToRoom(5, ...) only a PlayfieldLoadedEvent whose PlayfieldId is 5 ends the guide.
        /// </summary>
        private void CreateCompleteSubscription_<E, P>(Predicate<P> filter) where E : CompositeEvent<P>, new()
        {
            SubscriptionToken token = eventAggregator_.GetEvent<E>().Subscribe(
                (P args) => StopGuide_(),
                ThreadOption.UIThread,
                filter
            );

            subscriptions_.Add(token);
        }

        [JsTreeMethod("findRoom")]
        public void GuideToRoom(int roomId, string text, int smhFlags)
        {
            // The raw integer from the script side is cast to SmhFlags without checking which bits
            // are set.
            SmhFlags flags = (SmhFlags)smhFlags;
            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<MapStateLocationChanged, MapStateLocationChangedArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<WorkActivatedEvent, WorkActivatedEventArgs>();
            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();

            CreateCompleteSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>(args => args.PlayfieldId == roomId);

            // The closure captures roomId, text and flags and builds a new GuideInfo each time an
            // update event reruns it.
            CurrentGuide = () => guide_.GuideToRoom(roomId, new GuideInfo(text, flags));

            // Runs the hint once right away, because the update handlers only fire on later
            // events.
            CurrentGuide();
        }

        [JsTreeMethod("findActiveWork")]
        public void GuideToAnyActiveWork(string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<MapStateLocationChanged, MapStateLocationChangedArgs>();

            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<RoomEnteredEvent, RoomEnteredEventArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<WorkActivatedEvent, WorkActivatedEventArgs>();
            CreateCompleteSubscription_<RoomCompleteEvent, RoomCompleteEventArgs>();

            CurrentGuide = () => guide_.GuideToAnyActiveWork(new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("findApplication")]
        public void FindApplication(int applicationId, string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<SmartphoneApplicationEvent, SmartphoneApplicationEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();

            CreateCompleteSubscription_<SmartphoneApplicationEvent, SmartphoneApplicationEventArgs>(
                args => args.Id == applicationId);

            CurrentGuide = () => guide_.GuideToApplication(applicationId, new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("findQuest")]
        public void FindQuest(int questId, string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<QuestCompleteEvent, QuestCompleteEventArgs>();
            CreateCompleteSubscription_<QuestCompleteEvent, QuestCompleteEventArgs>(args => args.Quest.id == questId);

            CurrentGuide = () => guide_.GuideToQuest(questId, new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("guideToMap")]
        public void GuideToMap(string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();

            CreateCompleteSubscription_<SmartphoneApplicationEvent, SmartphoneApplicationEventArgs>(args => args.Id == 243);

            CurrentGuide = () => guide_.GuideToMap(new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("openSmartphone")]
        public void OpenSmartphone(string text, int smhFlags)
        {
            text = string.IsNullOrEmpty(text) ? "Достань смартфон" : text;

            var flags = (SmhFlags) smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();

            // Only an event reporting the phone as open ends the guide. A closing event only
            // triggers the redraw.
            CreateCompleteSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>(args => args.IsOpen);

            CurrentGuide = () => guide_.GuideToPhone(text, new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("findWorkOfType")]
        public void GuideToWorkOfType(int workTypeId, string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<RoomEnteredEvent, RoomEnteredEventArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<WorkActivatedEvent, WorkActivatedEventArgs>();
            CreateUpdateSubscription_<MapStateLocationChanged, MapStateLocationChangedArgs>();
            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();

            CreateCompleteSubscription_<WorkCompleteEvent, WorkCompleteEventArgs>(args => args.Work.workTypeId == workTypeId);

            CurrentGuide = () => guide_.GuideToWorkOfType(workTypeId, new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("findWorkInRoom")]
        public void GuideToWorkInRoom(int workInRoomId, string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<RoomEnteredEvent, RoomEnteredEventArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<MapStateLocationChanged, MapStateLocationChangedArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<WorkActivatedEvent, WorkActivatedEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();
            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();

            CreateCompleteSubscription_<WorkCompleteEvent, WorkCompleteEventArgs>(args => args.Work.id == workInRoomId);

            CurrentGuide = () => guide_.GuideToWorkInRoom(workInRoomId, new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("findInterfaceElement")]
        public void GuideToInterfaceElement(int elementId, string text, int smhFlags)
        {
            UnityEngine.Debug.LogWarning("Not implemented");
        }

        [JsTreeMethod("findNpc")]
        public void GuideToNpc(int npcId, string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<RoomEnteredEvent, RoomEnteredEventArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<MapStateLocationChanged, MapStateLocationChangedArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();
            CreateUpdateSubscription_<NpcInteractedEvent, NpcInteractedEventArgs>();
            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();

            CreateCompleteSubscription_<NpcDoWorkEvent, NpcDoWorkEventArgs>(args => args.Npc.id == npcId);

            CurrentGuide = () => guide_.GuideToNpc(npcId, new GuideInfo(text, flags));

            CurrentGuide();
        }

        [JsTreeMethod("findShopItem")]
        public void GiudeToShopItem(int itemId, string text, int smhFlags)
        {
            SmhFlags flags = (SmhFlags)smhFlags;

            Prepare_(flags);

            CreateUpdateSubscription_<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>();
            CreateUpdateSubscription_<RoomEnteredEvent, RoomEnteredEventArgs>();
            CreateUpdateSubscription_<MapEnteredEvent, MapEnteredEventArgs>();
            CreateUpdateSubscription_<MapStateLocationChanged, MapStateLocationChangedArgs>();
            CreateUpdateSubscription_<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>();
            CreateUpdateSubscription_<SmartphoneApplicationEvent, SmartphoneApplicationEventArgs>();
            CreateUpdateSubscription_<DialogCompleteEvent, DialogCompleteEventArgs>();
            CreateUpdateSubscription_<RoomsMenuToggleEvent, RoomsMenuToggleEventArgs>();
            CreateUpdateSubscription_<ShopClothOpenEvent, ShopClothOpenEventArgs>();

            CreateCompleteSubscription_<OnBuyItemEvent, OnBuyItemEventArgs>(args => args.m_item.id == itemId);

            CurrentGuide = () => guide_.GuideToShopItem(itemId, new GuideInfo(text, flags));

            CurrentGuide();
        }

        private IFollowupGuide guide_;
        /// <summary>
        /// Holds the IsEnabled-checking wrapper built by the CurrentGuide setter, not the closure
        /// an entry point assigned.
        /// </summary>
        private Action currentGuide_;
        private IPersistenceService persistenceService_;
        /// <summary>
        /// Replaced, not cleared, by Unsubscribe_. Holds the tokens of the current guide only.
        /// </summary>
        private List<SubscriptionToken> subscriptions_ = new List<SubscriptionToken>();
        /// <summary>
        /// One timer is shared by all guides. Prepare_ sets its Interval and starts it, and
        /// StopGuide_ stops it.
        /// </summary>
        private System.Timers.Timer smhTimeout_ = new System.Timers.Timer();
        private IEventAggregator eventAggregator_;
    }
}
