/*
 * Turns JsTree trigger descriptions into one-shot subscriptions on the event aggregator. Each
 * script method fetches the TriggerListener from the registry's current context and reports
 * starting progress through OnValueChanged. It then either fires OnTrigger at once when the
 * condition already holds, or calls CreateTrigger to wait for the matching event. CreateTrigger
 * records each live token in m_arSubscriptions; a handler removes and disposes its own token when
 * it fires, and ClearAllTriggers disposes whatever remains. TriggerSet nests other trigger methods
 * under a counting listener, so a set completes after its members do.
 */
namespace Zallanex.Datalayer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ninject;
    using UnityEngine;
    using TalriTec.EventModel;
    using TalriTec.JsTree;
    using TalriTec.Threading;
    using TalriTec.Utils;
    using Zallanex.Events;
    using Zallanex.Infrastructure;
    using Zallanex.ViewModels.World;

    /// <summary>
    /// Registry that creates triggers for interested gameplay actions on EventModel
    /// </summary>
    [JsTreeClass("trigger")]
    public class TriggersRegistry : IInitializable, ITriggerRegistry
    {
        #region Fields

        private IEventAggregator eventAggregator_;
        private IJsTreeRegistry registry_;

        /// <summary>
        /// State sources used to decide whether a condition already holds: statistics for attribute
        /// thresholds and persisted data for earlier purchases.
        /// </summary>
        private IGameLogic gameLogic_;
        private IPersistenceService persistence_;

        /// <summary>
        /// Holds tokens of triggers that have not fired yet. Handlers remove their own token when
        /// firing, so only pending triggers stay here.
        /// </summary>
        private HashSet<SubscriptionToken> m_arSubscriptions = new HashSet<SubscriptionToken>();

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="TriggersRegistry"/> class.
        /// </summary>
        /// <param name='eventAggregator'>
        /// Event aggregator.
        /// </param>
        /// <param name='registry'>
        /// Js tree registry.
        /// </param>
        [Inject]
        public TriggersRegistry(
            IEventAggregator eventAggregator,
            IJsTreeRegistry registry,
            IGameLogic gameLogic,
            IPersistenceService persistence)
        {
            persistence_ = persistence;
            gameLogic_ = gameLogic;
            eventAggregator_ = eventAggregator;
            registry_ = registry;
            Debug.Log("Triggers initialized");
        }

        #endregion

        #region IInitializable implementation

        /// <summary>
        /// Registers itself to js tree.
        /// </summary>
        public void Initialize()
        {
            registry_.RegisterJsTreeObject(this);
        }

        #endregion

        #region ITriggerRegistry implementation

        /// <summary>
        /// Disposes every pending subscription and empties the set. Tokens of triggers that already
        /// fired were removed by their own handlers.
        /// </summary>
        public void ClearAllTriggers()
        {
            foreach (var sbs in m_arSubscriptions)
            {
                sbs.Dispose();
            }

            m_arSubscriptions.Clear();
        }

        /// <summary>
        /// Shorthand for a trigger without progress reporting, in which the trigger predicate
        /// itself filters the subscription.
        /// </summary>
        public SubscriptionToken CreateTrigger<E, P>(Predicate<P> predicate, Action onTrigger)
            where E : CompositeEvent<P>, new()
        {
            return CreateTrigger<E, P>(predicate, onTrigger, null, null);
        }
    

        /// <summary>
        /// Has two modes. Without onValueChanged, triggerPredicate filters the subscription and the
        /// first event passing it fires. With onValueChanged, valuePredicate filters, and each
        /// passing event first calls onValueChanged and then tests triggerPredicate. A trigger
        /// predicate may therefore depend on state the callback has just updated, as the counters
        /// in DoWorksOfType and ItemBought do.
        /// </summary>
        public SubscriptionToken CreateTrigger<E, P>(Predicate<P> triggerPredicate, Action onTrigger, Predicate<P> valuePredicate, Action<P> onValueChanged)
            where E : CompositeEvent<P>, new()
        {
            if (onTrigger == null)
            {
                throw new ArgumentNullException("onTrigger");
            }
            // A value callback needs valuePredicate because in that mode valuePredicate becomes
            // the subscription filter.
            if (onValueChanged != null && valuePredicate == null)
            {
                throw new ArgumentNullException("Value predicate must be set whan using value changed callback");
            }

            // The handlers capture sub and read it only when an event arrives, by which time it
            // holds the token that Subscribe returned.
            SubscriptionToken sub = null;
            Action triggered = onTrigger;

            // Shared across deliveries to the same handler. Once set, any further event reaching
            // the handler is ignored, which keeps the trigger one-shot.
            bool fired = false;
            if (onValueChanged == null)
            {
                sub = eventAggregator_.GetEvent<E>().Subscribe(args =>
                    {
                        if (!fired)
                        {
                            triggered();
                            // Removing the token before disposing it keeps m_arSubscriptions
                            // limited to pending triggers, so ClearAllTriggers will not dispose
                            // this token a second time.
                            m_arSubscriptions.Remove(sub);
                            sub.Dispose();
                            fired = true;
                        }
                    }, ThreadOption.UIThread, true, triggerPredicate);
                m_arSubscriptions.Add(sub);
                return sub;
            }
            
            sub = eventAggregator_.GetEvent<E>().Subscribe(args =>
                {
                    if (!fired)
                    {
                        // Progress is reported for every event passing valuePredicate, including
                        // the one that finally fires the trigger.
                        onValueChanged(args);
                        if (triggerPredicate(args))
                        {
                            triggered();
                            m_arSubscriptions.Remove(sub);
                            sub.Dispose();
                            fired = true;
                        }
                    }
                }, ThreadOption.UIThread, true, valuePredicate);
            m_arSubscriptions.Add(sub);
            return sub;
        }

        #endregion

        /// <summary>
        /// Trigger methods act on whatever context the registry holds while they run; TriggerSet
        /// passes its own listener to each member's Invoke. Any other context type throws
        /// ArgumentException.
        /// </summary>
        private TriggerListener GetTriggerListener_()
        {
            var t = registry_.Context as TriggerListener;
            if (t == null)
            {
                throw new ArgumentException("Triggers must be invoked on " + typeof(TriggerListener).Name + " context");
            }
            return t;
        }

        /// <summary>
        /// Completes once enough member triggers fire. For example, three members with StartedValue
        /// 1 report 1/3 at once. Each member that fires adds one, so the count reaches 3/3 on the
        /// second firing, and the outer listener fires there.
        /// </summary>
        [JsTreeMethod("set")]
        public void TriggerSet(TalriTec.FancyAmf.JsTreeMethod[] triggers)
        {
            var t = GetTriggerListener_();
            // Save count for update
            int totalTriggers = triggers.Length;
            int triggersWorked = t.StartedValue;

            t.OnValueChanged(triggersWorked, totalTriggers);
            // The inner listener counts member completions. Its progress callback is empty, so a
            // member's own progress is not passed to the outer listener.
            var tl = new TriggerListener(() =>
                {
                    triggersWorked++;
                    t.OnValueChanged(triggersWorked, totalTriggers);
                    if (triggersWorked == totalTriggers)
                    {
                        t.OnTrigger();
                    }
                }, (cur, total) => { });

            foreach (var trigger in triggers)
            {
                // Each member registers its trigger against tl, so its firing feeds the counter
                // above instead of the outer listener.
                trigger.Invoke(tl);
            }
        }

        /// <summary>
        /// For example, a target of 50 with a current value of 30 reports 30/50 and subscribes; a
        /// later change of that attribute to 55 reports 55/50 and fires. A current value of 50 or
        /// more fires immediately without subscribing.
        /// </summary>
        [JsTreeMethod("attrValue")]
        public void PlayerAttributeReachedValue(string attributeCode, int value)
        {
            var t = GetTriggerListener_();
            int playerValue = gameLogic_.GetStatistic(attributeCode).Value;
            t.OnValueChanged(playerValue, value);
            // смотрим значение атрибута в логике, если подошло, то вызываем callback
            if (value <= playerValue)
            {
                t.OnTrigger();
                return;
            }

            // Создаем триггер на срабатывания события на изменения атрибута
            CreateTrigger<PlayerStatChangedEvent, PlayerStatChangedEventArgs>(
                attr => attr.Attribute.Code == attributeCode && attr.Attribute.Value >= value,
                t.OnTrigger,
                attr => attr.Attribute.Code == attributeCode,
                attr => t.OnValueChanged(attr.Attribute.Value, value));
        }

        /// <summary>
        /// counter resumes from StartedValue, and the value callback increments it before the
        /// trigger predicate compares it with amount. For example, amount 5 with StartedValue 2
        /// needs three more completions of the given work type; the third makes counter 5 and
        /// fires.
        /// </summary>
        [JsTreeMethod("doWorksOfType")]
        public void DoWorksOfType(int workType, int amount)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, amount);
            int counter = t.StartedValue;
            CreateTrigger<WorkCompleteEvent, WorkCompleteEventArgs>(
                arg => arg.Work.workTypeId == workType && counter == amount,
                t.OnTrigger,
                arg => arg.Work.workTypeId == workType,
                arg => t.OnValueChanged(++counter, amount));
        }

        /// <summary>
        /// Single-step trigger: progress starts at 0/1, and the first WorkCompleteEvent for this
        /// work id fires it.
        /// </summary>
        [JsTreeMethod("workComplete")]
        public void DoSpecificWork(int workId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);

            CreateTrigger<WorkCompleteEvent, WorkCompleteEventArgs>(
                arg => arg.Work.id == workId,
                t.OnTrigger);
        }

        /// <summary>
        /// Accumulates positive increases of one attribute until changeAmount is reached. For
        /// example, changeAmount 10 with StartedValue 4 gives leftDelta 6 and progress 4/10. A diff
        /// of +4 then shows 8/10. A diff of +5 drives leftDelta to -3; the progress of 13 is shown
        /// capped at 10/10, and the trigger fires.
        /// </summary>
        [JsTreeMethod("attributeChanged")]
        public void AttributeChanged(string attributeCode, int changeAmount)
        {
            var t = GetTriggerListener_();
            // нам учитывать патом действия, приводящие к вычету атрибутов не нужно, так как будет 
            // возвращаться ошибка(есть небольшой нюанс, что действие, вычтя отрицательное действие
            // застрянет, но это проблема не эвента)
            int leftDelta = changeAmount - t.StartedValue;
      
            // показываем на сколько уже набрали
            t.OnValueChanged(t.StartedValue, changeAmount);

            if (leftDelta <= 0)
            {
                t.OnTrigger();
                return;
            }
           
            // The trigger predicate ignores its argument and reads leftDelta, which the value
            // callback has just updated for the same event.
            CreateTrigger<PlayerStatChangedEvent, PlayerStatChangedEventArgs>(
                attr => leftDelta <= 0,
                t.OnTrigger,
                attr => attr.Attribute.Code == attributeCode,
                attr =>
                {
                    // если вычтено отрицательное значение, то увеличения получаться не должно 
                    // вычтен на 2 минуса
                    if (attr.Diff < 0) 
                    {
                        // Returning here still lets the trigger predicate run for this event, but
                        // leftDelta is unchanged, so it cannot fire on a decrease.
                        return;
                    }

                    leftDelta -= attr.Diff;
                    int currentProgress = changeAmount - leftDelta;
                   
                    // Math.Min caps the shown progress at changeAmount when the last diff
                    // overshoots.
                    t.OnValueChanged(Math.Min(currentProgress, changeAmount), changeAmount);
               });
        }

        // Происходит когда комната (разлокация) полностью закомпличена
        [JsTreeMethod("allWorksInRoomComplete")]
        public void AllWorksInRoomComplete(int roomId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);

            // Fires on the first RoomCompleteEvent whose RoomId matches.
            CreateTrigger<RoomCompleteEvent, RoomCompleteEventArgs>(
                attr => attr.RoomId == roomId,
                t.OnTrigger);
        }

        [JsTreeMethod("dialogMinigameComplete")]
        public void DialogMinigameComplete(int minigameId, bool success)
        {
                        var t = GetTriggerListener_();

            // Both the starting progress report and the firing go through
            // Dispatcher.Current.PostTask rather than being called inline in this method or in the
            // event handler.
            Dispatcher.Current.PostTask(() =>
                t.OnValueChanged(0, 1));

            // Requires both the minigame id and the outcome to match, so success false waits for
            // an event whose Success is false.
            CreateTrigger<DialogMinigameCompleteEvent, DialogMinigameCompleteEventArgs>(
                attr => attr.Minigame.id == minigameId && attr.Success == success,
                () => Dispatcher.Current.PostTask(() =>
                    t.OnTrigger())
                    
            );
        }

        // подходит локация onchance происходит событие
        [JsTreeMethod("roomEntered")]
        public void RoomEntered(int roomId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);
            // When the current playfield already matches roomId, the trigger fires through a
            // posted task without subscribing. A missing playfield or state falls through to
            // waiting for PlayfieldLoadedEvent.
            var playfield = NiftyInsert.Get<Playfield>();
            if (playfield != null && playfield.State != null && playfield.State.PlayfieldId == roomId)
            {
                Dispatcher.Current.PostTask(() => t.OnTrigger());
                return;
            }
            CreateTrigger<PlayfieldLoadedEvent, PlayfieldLoadedEventArgs>(
                attr => attr.PlayfieldId == roomId, t.OnTrigger);
        }

        // смена карты 
        [JsTreeMethod("mapEntered")]
        public void MapEntered(int mapId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);
            // Only subscribes, so entering the map before this call does not count toward the
            // trigger.
            CreateTrigger<MapEnteredEvent, MapEnteredEventArgs>(
                attr => attr.Map.id == mapId,
                t.OnTrigger);
        }

        // открытие игрой дополнительного приложения 
        [JsTreeMethod("phoneAppLaunched")]
        public void PhoneAppLaunched(int applicationId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);

            // Matches the application by Id on SmartphoneApplicationEvent and fires on the first
            // match.
            CreateTrigger<SmartphoneApplicationEvent, SmartphoneApplicationEventArgs>(
                attr => attr.Id == applicationId,
                t.OnTrigger);
        }

        // event in which dialog completes
        [JsTreeMethod("dialogComplete")]
        public void DialogComplete(int dialogId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);
            CreateTrigger<DialogCompleteEvent, DialogCompleteEventArgs>(
                attr => attr.Dialog.id == dialogId,
                t.OnTrigger);
        }

        // dialog start
        [JsTreeMethod("dialogStarted")]
        public void DialogStarted(int dialogId)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);
            // Same shape as DialogComplete, but listens for DialogStartedEvent instead.
            CreateTrigger<DialogStartedEvent, DialogStartedEventArgs>(
                attr => attr.Dialog.id == dialogId,
                t.OnTrigger);
        }

        // завершения миниигры вратарь с определенным результатом.
        [JsTreeMethod("goalkeeperResult")]
        public void GoalkeeperMinigameResult(int goals)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, goals);

            // The value predicate accepts every GoalkeeperCompleteEvent, so each one reports its
            // goals (for example 2/5). The first event with at least the required goals fires.
            CreateTrigger<GoalkeeperCompleteEvent, GoalkeeperCompleteEventArgs>(
                attr => attr.Goals >= goals,
                t.OnTrigger,
                attr => true,
                attr => t.OnValueChanged(attr.Goals, goals)
            );
        }

        // открытие телефона с определенными опциями
        [JsTreeMethod("phoneIsOpen")]
        public void PhoneIsOpen(bool isOpen)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);

            // isOpen false makes the trigger wait for an event whose IsOpen is false.
            CreateTrigger<SmartphoneOpenedEvent, SmartphoneOpenedEventArgs>(
                attr => attr.IsOpen == isOpen,
                t.OnTrigger);
        }

        // completion of a cheerleader minigame
        [JsTreeMethod("chearleaderComplete")]
        public void ChearleaderComplete(int score)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);
            // The score threshold is inclusive, so a score equal to the parameter fires.
            CreateTrigger<CheerleaderCompleteEvent, CheerleaderCompleteEventArgs>(
                attr => attr.Score >= score,
                t.OnTrigger);
        }

        // completion of a match against opponent and it is victory or defeat
        // parameter in which opponent team
        // parameter if victory required
        [JsTreeMethod("hockeyMatchComplete")]
        public void HockeyMatchComplete(int enemyId, bool victory, int minimalScore)
        {
            var t = GetTriggerListener_();
            t.OnValueChanged(0, 1);
            Log.Info(
                "Registering trigger for hockey match with enemy [{0}], requieres victory = {1}, minimal score = {2}",
                enemyId,
                victory,
                minimalScore);
            // enemyId 0 matches any opponent; victory false ignores the outcome, while victory
            // true requires a win. For example, (0, true, 3) fires on any won match in which the
            // player scored 3 or more.
            CreateTrigger<MatchCompleteEvent, MatchCompleteEventArgs>(
                attr =>
                    (enemyId == 0 || enemyId == attr.OpponentTeam.id)
                    && attr.PlayerScore >= minimalScore
                    && (!victory || victory == attr.Victory),
                t.OnTrigger);
        }

        // При исходной покупке у нас могут быть сообщения, поэтому будем говорить об event-ах, а не о delegates.
        [JsTreeMethod("itemBought")]
        public void ItemBought(int itemId, int amount)
        {
            // A zero amount is treated as a single purchase, so 0 and 1 behave the same.
            if (amount == 0)
            {
                amount = 1;
            }
            var t = GetTriggerListener_();
            t.OnValueChanged(0, amount);
            var counter = 0;

            // A single purchase of an item already in BoughtItemsIds counts as done. Progress 1/1
            // is posted first, and the trigger is posted from inside that task, so it runs after
            // the progress report.
            if (amount <= 1 && persistence_.Data.BoughtItemsIds.Contains(itemId))
            {
                Dispatcher.Current.PostTask(() =>
                {
                    t.OnValueChanged(1, 1);
                    Dispatcher.Current.PostTask(() => t.OnTrigger());
                });
                return;
            }

            // counter starts at 0 here, not at StartedValue. It grows by one per matching
            // OnBuyItemEvent before the predicate compares it with amount, so amount 3 fires on
            // the third purchase event for this item.
            CreateTrigger<OnBuyItemEvent, OnBuyItemEventArgs>(
                attr => attr.m_item.id == itemId && counter == amount,
                t.OnTrigger,
                attr => attr.m_item.id == itemId,
                attr => t.OnValueChanged(++counter, amount)
            );
        }
    }
}
