/*
 * Runs the live game state for the current player character. It caches one PlayerCharacter per
 * actor id, tracks active and timed buffs, and sends each statistic lookup either to the character
 * or to the shared statistics logic. It also exposes quest, item, buff and attribute actions to
 * script trees. Setup waits for the data-ready or new-game event: OnDataReady_ picks the saved or
 * default character, restores its saved buffs and then publishes GameLogicReadyEvent. Update must
 * be called repeatedly to count down timed buffs and drive energy recovery. Star and super levels
 * are recalculated when the character changes and when a personal stat changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec;
using TalriTec.FancyAmf;
using TalriTec.JsTree;
using TalriTec.Threading;
using TalriTec.Threading.ThreadSafeContainers;
using TalriTec.Collections;
using TalriTec.EventModel;
using TalriTec.Extensions;
using TalriTec.Utils;
using Zallanex.DataLayer;
using Zallanex.DataLayer.Amf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.DataLayer.Persistence;
using Zallanex.DataLayer.GeneratedAmf;
using Ninject;

using UnityEngine;


namespace Zallanex.Services
{
    /// <summary>
    /// The constructor registers this instance with the JsTree registry, and the JsTreeMethod names
    /// below are the names under which its methods are marked.
    /// </summary>
    [JsTreeClass("impact")]
    public class GameLogic : IGameLogic
    {
        /// <summary>
        /// Buff models keyed by buff id for the current character, with one entry per buff whatever
        /// its stack size; rebuilt by InitializeBuffs_ and cleared on a new game.
        /// </summary>
        private Dictionary<int, BuffModel> activeBuffs_ = new Dictionary<int, BuffModel>();
        /// <summary>
        /// Characters keyed by actor id, created lazily by GetPlayerCharacter; later calls for the
        /// same id return the same instance.
        /// </summary>
        private Dictionary<int, PlayerCharacter> playerCharacters_ = new Dictionary<int, PlayerCharacter>();
        /// <summary>
        /// Holds the buff models that are counted down by Update and handed to RemoveBuff once
        /// their time runs out.
        /// </summary>
        private List<BuffModel> timedBuffs_ = new List<BuffModel>();

        private IJsTreeRegistry jsTreeRegistry_;

        /// <summary>
        /// Static game tables (actors, buffs, stats, quests, star levels, quizzes) that are looked
        /// up by id or code.
        /// </summary>
        private MhlAmfTestDataContext dataContext_;
        
        private IEventAggregator eventAggregator_;

        /// <summary>
        /// Resolved from the container in OnDataReady_. Until then, lookups of non-personal stats
        /// fail, and OnNewGame_ calls Reset on it, so a data-ready pass must already have happened.
        /// </summary>
        private SharedStatisticsLogic sharedStatisticsLogic_;
        /// <summary>
        /// Set at the end of InitializeBuffs_ and cleared by OnNewGame_. It stops OnDataReady_ from
        /// running twice and gates energy updates in Update.
        /// </summary>
        private bool initialized_ = false;

        private IPersistenceService persistenceService_;
        private IKernel container_;
        
        /// <summary>
        /// When set, setAttr and addAttr calls go here instead. The amount is cast to int, and the
        /// flag is true for add and false for set; the normal statistic path is then skipped.
        /// </summary>
        internal Action<string, int, bool> m_overrideAddAttr = null;

        /// <summary>
        /// Save record of the current character, assigned only by the CurrentPlayerCharacter
        /// setter; AddBuff and RemoveBuff write stack data into it.
        /// </summary>
        public PlayerData CurrentPlayerPersistentData{ get; private set; }

        /// <summary>
        /// Initialized at construction, so the first Update delta covers the whole time since this
        /// object was created.
        /// </summary>
        private double lastUpdate = TimeUtils.GetCurrentTimestamp();

        /// <summary>
        /// Stores the dependencies, registers with the JsTree registry and subscribes to the events
        /// that drive setup and level recalculation; no game state is built until OnDataReady_
        /// runs.
        /// </summary>
        private GameLogic (
            IEventAggregator                    eventAggregator,
            IJsTreeRegistry                     jsTreeRegistry,
            MhlAmfTestDataContext               context,
            IKernel                             container,
            IPersistenceService                 persistenceService
            )
        {
            container_ = container;
            persistenceService_ = persistenceService;
            eventAggregator_ = eventAggregator;

            dataContext_ = context;

            jsTreeRegistry_ = jsTreeRegistry;
            jsTreeRegistry_.RegisterJsTreeObject(this);
            // The first data-ready event triggers setup; later ones return early because
            // initialized_ is set.
            eventAggregator.GetEvent<LoadSceneTriggerDataReadyEvent>().Subscribe(OnDataReady_);
            eventAggregator.GetEvent<NewGameEvent>().Subscribe(OnNewGame_);

            eventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnStatChanged);
        }
        
        /// <summary>
        /// Throws away all cached characters and buffs and resets shared stats. It then clears
        /// initialized_ so that OnDataReady_ rebuilds everything from the save instead of returning
        /// early; the clear must come before that call.
        /// </summary>
        void OnNewGame_()
        {
            activeBuffs_ = new Dictionary<int, BuffModel>();
            playerCharacters_ = new Dictionary<int, PlayerCharacter>();
            timedBuffs_ = new List<BuffModel>();
            sharedStatisticsLogic_.Reset();
            
            initialized_ = false;
            OnDataReady_();
        }

        public bool HasPlayerCharacter(int actorId)
        {
            return playerCharacters_.ContainsKey(actorId);
        }

        public PlayerCharacter GetPlayerCharacter(int actorId)
        {
            if (!playerCharacters_.ContainsKey(actorId))
            {
                var playerCharacter = container_.Get<PlayerCharacter>();
                // The actor record is bound before the character is cached, so every cached
                // character has its Actor set.
                playerCharacter.Actor = dataContext_.actors[actorId];
                playerCharacters_[actorId] = playerCharacter;
            }

            return playerCharacters_[actorId];
        }
        
        PlayerCharacter currentPlayerCharacter_;
        
        /// <summary>
        /// Setting this switches the save context as well as the field: the persistent record, the
        /// saved current actor id and the star level all follow the new character.
        /// </summary>
        public PlayerCharacter CurrentPlayerCharacter
        {
            get
            {
                return currentPlayerCharacter_;
            }
            set
            {
                currentPlayerCharacter_ = value;
                // Reads the actor's existing PlayersData entry. InitializeBuffs_, which
                // OnDataReady_ calls after this setter, is where an entry for a new actor gets
                // created.
                CurrentPlayerPersistentData = persistenceService_.Data.PlayersData[value.Actor.id];
                // Saving the id lets the next OnDataReady_ restore the same character; Dirty marks
                // the save as changed.
                persistenceService_.Data.CurrentPlayerActorId = value.Actor.id;
                persistenceService_.Dirty();
                // Runs before the event is published, so PlayerActorChanged listeners already see
                // the raised star level.
                OnPlayerChanged();
                eventAggregator_.GetEvent<PlayerActorChanged>().Publish(new PlayerActorChangedEventArgs(currentPlayerCharacter_.Actor));
            }
        }

        /// <summary>
        /// Raises the StarLevel stat to the level earned by current attribute experience and never
        /// lowers it. With a stored level of 2, a computed level of 3 sets 3, while a computed 1
        /// leaves 2. A null from CalcStarLevel changes nothing.
        /// </summary>
        void OnPlayerChanged()
        {
            var starLevel = CalcStarLevel();
            var stat = GetStatistic(Zallanex.DataLayer.GeneratedAmf.Stats.StarLevel);
            if(starLevel != null && starLevel.level > stat.Value)
                stat.Value = starLevel.level;
        }

        /// <summary>
        /// Only personal stats are handled. A physical or social attribute change recomputes the
        /// star level. Any other personal stat recomputes the super level, the sum of star levels
        /// across all saved player records. Both values are only ever raised.
        /// </summary>
        void OnStatChanged( PlayerStatChangedEventArgs obj )
        {
            var stat = obj.Attribute.Statistic;
            if(stat.personalNew)
            {
                Debug.Log ("GameLogic::OnStatChanged - personal");
                if(stat.StatGroup.code == StatGroups.PhysicalAttributes || stat.StatGroup.code == StatGroups.SocialAttributes)
                {
                    var starLevel = CalcStarLevel();
                    var starLevelStat = GetStatistic(Zallanex.DataLayer.GeneratedAmf.Stats.StarLevel);
                    if(starLevel != null && starLevel.level > starLevelStat.Value)
                        starLevelStat.Value = starLevel.level;
                }
                else
                {
                    Debug.Log ("GameLogic::OnStatChanged - shared");
                    var superLevel = CalcSuperLevel();
                    var superLevelStat = GetStatistic(Zallanex.DataLayer.GeneratedAmf.Stats.SuperLevel);
                    if(superLevel > superLevelStat.Value)
                        superLevelStat.Value = superLevel;
                }
            }
        }

        /// <summary>
        /// Resolves the room visual by id and passes it to the overload below.
        /// </summary>
        public bool IsAnyWorkAvalibleForObject(int roomVisualId, out Works firstWork)
        {
            var roomVisual = dataContext_.roomVisuals[roomVisualId];
            return IsAnyWorkAvalibleForObject(roomVisual, out firstWork);
        }

        /// <summary>
        /// Returns true together with the first work whose availability condition is unset or
        /// evaluates true. A disabled or hidden visual, or one whose visibility condition evaluates
        /// false, returns false and leaves firstWork null.
        /// </summary>
        public bool IsAnyWorkAvalibleForObject(Zallanex.DataLayer.GeneratedAmf.RoomVisuals roomVisual, out Works firstWork)
        {
            firstWork = null;
            if(roomVisual.disabled || roomVisual.hidden)
                return false;

            if(roomVisual.visibilityCondition.IsSet)
            {
                // Conditions are evaluated on every call, so the answer follows the current game
                // state.
                var conditionGetResult = roomVisual.visibilityCondition.Value.Invoke<bool>();
                if (!conditionGetResult.Value)
                    return false;
            }
            // The order of WorksRoomVisual decides which work is reported when several are
            // available.
            foreach (var work in roomVisual.WorksRoomVisual)
            {
                if(work.availabilityCondition.IsSet)
                {
                    var result = work.availabilityCondition.Value.Invoke<bool>();
                    if(!result.Value)
                        continue;
                }
                firstWork = work;
                return true;
            }
            return false;
        }

        public bool IsAnyQuestAvalibleForNpc(int npcId)
        {
            var npc = dataContext_.npcs[npcId];
            return IsAnyQuestAvalibleForNpc(npc);
        }

        /// <summary>
        /// Returns true only when the NPC has a talk type with a picture and either its
        /// talk-availability condition evaluates true, or there is no such condition and an onTalk
        /// action is set. A set condition that evaluates false returns false even when onTalk is
        /// set.
        /// </summary>
        public bool IsAnyQuestAvalibleForNpc(Zallanex.DataLayer.GeneratedAmf.Npcs Npc)
        {
            if (Npc.TalkType != null && Npc.TalkType.Picture != null)
            {
                if ((Npc.availabilityConditionTalk.IsSet && Npc.availabilityConditionTalk.Value.Invoke<bool>().Value)
                    || (!Npc.availabilityConditionTalk.IsSet && Npc.onTalk.IsSet ))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Quest completion and activity are read from the save, not from the static quest table.
        /// </summary>
        public bool IsQuestComplete(int questId)
        {
            return persistenceService_.Data.CompleteQuests.Contains(questId);
        }

        public bool IsQuestActive(int questId)
        {
            return persistenceService_.Data.QuestJournal.ContainsKey(questId);
        }
        
        /// <summary>
        /// True only when the quest exists, has a positive cooldown and has a saved repeat record
        /// ending after the current unix time. An end of 1000 at time 940 leaves 60 and returns
        /// true; at time 1000 it returns false.
        /// </summary>
        public bool IsQuestOnCooldown(int questId)
        {
            var quest = dataContext_.quests.Find(questId);
            if (quest.Value != null && quest.Value.cooldown > 0)
            {
                var cooldown = persistenceService_.Data.RepeatableQuests.Find(questId);
                if (cooldown.IsSet)
                {
                    var end = cooldown.Value.EndCooldownUnixtime;
                    var left = end - TimeHelper.unixTime();
                    if (left > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the game state once. It resolves shared statistics, selects the current
        /// character, restores that character's buffs and then announces readiness. Calls made
        /// while initialized_ is set return at once.
        /// </summary>
        public void OnDataReady_()
        {
            if(initialized_)
                return;
            
            // Resolved before the character is assigned, because the setter computes the star
            // level through GetStatistic, which may reach shared statistics.
            sharedStatisticsLogic_ = container_.Get<SharedStatisticsLogic>();

            // A saved actor id of 0 means no character was chosen yet, so the default from the
            // game settings is used.
            CurrentPlayerCharacter = persistenceService_.Data.CurrentPlayerActorId != 0 ? GetPlayerCharacter(persistenceService_.Data.CurrentPlayerActorId) : GetPlayerCharacter(dataContext_.gameSettings.playerCharacter);
            // Must follow the assignment above, because it reads CurrentPlayerCharacter.
            InitializeBuffs_();

            eventAggregator_.GetEvent<GameLogicReadyEvent>().Publish();
        }

        /// <summary>
        /// Rebuilds activeBuffs_ and timedBuffs_ from the current character's saved buffs and then
        /// sets initialized_. Each saved buff is loaded inside its own try block, so a failure is
        /// logged and the remaining buffs still load.
        /// </summary>
        void InitializeBuffs_()
        {
            // A character seen for the first time gets an empty save record.
            if (!persistenceService_.Data.PlayersData.ContainsKey(CurrentPlayerCharacter.Actor.id))
            {
                persistenceService_.Data.PlayersData[CurrentPlayerCharacter.Actor.id] = new PlayerData();
                persistenceService_.Dirty();
            }
            foreach (var buffData in persistenceService_.Data.PlayersData[CurrentPlayerCharacter.Actor.id].ActiveBuffs)
            {
                try
                {
                    Zallanex.DataLayer.GeneratedAmf.Buffs buff;
                    if (dataContext_.buffs.TryGetValue(buffData.Key, out buff))
                    {
                        var data = buffData.Value;
                        var buffModel = new BuffModel(buff);
                        buffModel.StackSize = data.StackSize;
                        activeBuffs_.Add(buff.id, buffModel);
                        if (buff.duration > 0)
                        {
                            // Time left is the saved timestamp plus one duration per stack, minus
                            // now. Timestamp 1000, duration 60, stack 2 and now 1090 give 1000 +
                            // 120 - 1090 = 30. A result of 0 or less counts as expired on the next
                            // Update.
                            buffModel.DurationLeft = (float) data.Timestamp + buff.duration * buffModel.StackSize - (float) TimeUtils.GetCurrentTimestamp();
                            timedBuffs_.Add(buffModel);
                        }    
                    }
                    else
                    {
                        dataContext_.buffs.Remove(buffData.Key);
                        Log.Warning("Buff [{0}] doesn't exist in amf context, removing it from save", buffData.Key);
                    }
                }
                catch (Exception exception)
                {
                    Log.Error("Unable to load buff [{0}]:\n{1}", buffData.Key, exception.FullMessage());
                }

            }

            initialized_ = true;
        }
        
        public void GamePaused()
        {
            
        }

        public void GameUnpaused()
        {
            
        }

        /// <summary>
        /// Returns 0 when no character is selected; otherwise asks the character's energy
        /// recoverer.
        /// </summary>
        public float GetTimeUntilMaximumEnergy()
        {
            return CurrentPlayerCharacter == null ? 0 : CurrentPlayerCharacter.EnergyRecoverer.GetTimeUntilMaximumEnergy();
        }

        public float GetEnergyTimeLeft()
        {
            return CurrentPlayerCharacter == null ?  0 : CurrentPlayerCharacter.EnergyRecoverer.GetTimeUntilTickEnergy();
        }

        /// <summary>
        /// Returns the active buff's remaining time, or 0 when the id is not in activeBuffs_.
        /// </summary>
        public float GetBuffTimeLeft(int id)
        {
            return activeBuffs_.ContainsKey(id) ? activeBuffs_[id].DurationLeft : 0;
        }

        /// <summary>
        /// Returns the internal dictionary itself, so any changes a caller makes alter the tracked
        /// buffs directly.
        /// </summary>
        public Dictionary<int, BuffModel> GetBuffs()
        {
            return activeBuffs_;
        }

        /// <summary>
        /// Advances timed buffs and energy by the wall-clock time since the previous call, so how
        /// often it is called does not change how fast buffs run out. Expired timed buffs are
        /// passed to RemoveBuff in a loop bounded by their stack size.
        /// </summary>
        public void Update()
        {
            var currentTimestamp = TimeUtils.GetCurrentTimestamp();
            // The delta uses the units of TimeUtils.GetCurrentTimestamp, the same units
            // InitializeBuffs_ uses for buff durations.
            var delta = (float) (currentTimestamp - lastUpdate);
            for(var i = 0; i < timedBuffs_.Count; i++)
            {
                var buffModel = timedBuffs_[i];
                buffModel.DurationLeft -= delta;
                if(buffModel.DurationLeft <= 0)
                {
                    for (var j = 0; j < buffModel.StackSize; j++)
                    {
                        RemoveBuff(buffModel.Buff.id);
                    }
                }
            }
            
            // Energy is not advanced before setup, because there is no current character until
            // OnDataReady_ has run.
            if (initialized_)
            {
                CurrentPlayerCharacter.EnergyRecoverer.Update(delta);
            }
            
            // Stored last, so the next call measures from this pass.
            lastUpdate = currentTimestamp;
        }

        /// <summary>
        /// Does not touch the save. It publishes a forced-completion event for a known quest and
        /// only logs a warning for an unknown id.
        /// </summary>
        [JsTreeMethod("completeQuest")]
        public void CompleteQuest(int questId)
        {
            Zallanex.DataLayer.GeneratedAmf.Quests quest;
            if (dataContext_.quests.TryGetValue(questId, out quest))
            {
                eventAggregator_.GetEvent<ForceQuestCompleteEvent>().Publish(new ForceQuestCompleteArgs { Quest = quest });
            }
            else
            {
                Log.Warning("Unable to complete quest {0} it doesn't exist", questId);
            }
        }

        [JsTreeMethod("startQuest")]
        public void StartQuest(int questId)
        {
            // Script entry point; the quest starts with no objectives complete.
            StartQuest(questId,0);
        }
        /// <summary>
        /// Adds a journal entry in the New state, with iStartCount objectives already complete, and
        /// announces the start. A quest already in the journal only logs an error.
        /// </summary>
        public void StartQuest(int questId, int iStartCount)
        {
            if (!persistenceService_.Data.QuestJournal.ContainsKey(questId))
            {
                var questData = new QuestData
                {
                    Timestamp = TimeUtils.GetCurrentTimestamp(),
                    CompleteObjectives = iStartCount,
                    QuestState = (int)QuestState.New
                };
                
                persistenceService_.Data.QuestJournal.Add(questId, questData);
                // Flush is called before the event is published, whereas the other changes in this
                // class only call Dirty.
                persistenceService_.Flush();
                eventAggregator_.GetEvent<QuestStartedEvent>().Publish(
                    new QuestStartedEventArgs
                    { Quest = dataContext_.quests[questId],StartCount = iStartCount } );
            }
            else
            {
                Log.Error("Trying to start quest [{0}] which is already started", questId);
            }
        }

        /// <summary>
        /// Only publishes an event; no state held here changes.
        /// </summary>
        [JsTreeMethod("putOnCloth")]
        public void PutOnCloth(int clothId)
        {
            eventAggregator_.GetEvent<PutOnClothEvent>().Publish(new PutOnClothEventArgs(clothId));
        }

        [JsTreeMethod("takeOffCloth")]
        public void TakeOfCloth(int clothId)
        {
            eventAggregator_.GetEvent<TakeOfClothEvent>().Publish(new PutOnClothEventArgs(clothId));
        }
        
        /// <summary>
        /// Adds or subtracts each of a buff's stat amounts on the matching statistic. An unset
        /// stats map does nothing, and codes that resolve to null are skipped. A +5 entry applied
        /// for the first stack and again for a second stack raises the stat by 10 in total.
        /// </summary>
        private void ApplyBuffsStats(Optional<Dictionary<string, int>> stats, bool add)
        {
            if(!stats.IsSet)
                return;

            foreach( var keyValuePair in stats.Value )
            {
                var attribute = GetStatistic( keyValuePair.Key );

                if(attribute == null)
                    continue;

                if ( add )
                    attribute.Value += keyValuePair.Value;
                else
                    attribute.Value -= keyValuePair.Value;
            }
        }

        /// <summary>
        /// Adds one stack of a buff to the current character, or refreshes it once at MaxStack.
        /// Adding a stack runs the buff's initialization, applies its stats and adds one duration
        /// of time. At MaxStack no stats are applied; the time is extended by one duration, capped
        /// at duration times MaxStack. The saved stack size is updated, the save is marked dirty
        /// and AddBuffEvent is published.
        /// </summary>
        [JsTreeMethod("addBuff")]
        public void AddBuff(int buffId)
        {

            BuffData buffData = null;

            var playerData = CurrentPlayerPersistentData;
            if (playerData.ActiveBuffs.ContainsKey(buffId))
            {
                buffData = playerData.ActiveBuffs[buffId];
            }
            else
            {
                buffData = new BuffData();
                playerData.ActiveBuffs[buffId] = buffData;
            }

            if (!dataContext_.buffs.ContainsKey(buffId))
                return;
            var buff = dataContext_.buffs[buffId];
            BuffModel model;
            if (activeBuffs_.ContainsKey(buffId))
            {
                model = activeBuffs_[buffId];
                if (model.StackSize == model.MaxStack)
                {
                    buffData.Timestamp = TimeUtils.GetCurrentTimestamp();
                    // With duration 60 and MaxStack 3, 100 left gives min(180, 160) = 160, while
                    // 150 left gives min(180, 210) = 180.
                    model.DurationLeft = Mathf.Min(model.Buff.duration * model.MaxStack, model.DurationLeft + model.Buff.duration);
                }
                else
                {
                    model.Buff.initialization.InvokeIfSet();
                    ApplyBuffsStats(model.Buff.stats, true);
                    
                    model.StackSize++;
                    // The timestamp is kept from the first stack here, which lets InitializeBuffs_
                    // rebuild the time left as timestamp plus one duration per stack. A first
                    // stack at 1000 with duration 60, plus a second stack later, ends at 1120
                    // either way.
                    model.DurationLeft += model.Buff.duration;
                }
            }
            else
            {
                buff.initialization.InvokeIfSet();
                ApplyBuffsStats(buff.stats, true);
                
                model = new BuffModel(buff);
                activeBuffs_[buffId] = model;
                // Only models that start with time left are counted down; the others stay until
                // removed explicitly.
                if (model.DurationLeft > 0)
                {
                    timedBuffs_.Add(model);
                }
                buffData.Timestamp = TimeUtils.GetCurrentTimestamp();
                
            }
            // The saved stack size follows the model in every branch.
            buffData.StackSize = model.StackSize;
            persistenceService_.Dirty();
            eventAggregator_.GetEvent<AddBuffEvent>().Publish(model);
        }

        /// <summary>
        /// Removes one stack: it reverts that stack's stat amounts and publishes RemoveBuffEvent.
        /// When no stacks remain, it drops the buff from the save, activeBuffs_ and timedBuffs_;
        /// otherwise it stores the lower stack size. Id 0 is ignored, and an inactive id only logs
        /// a warning if the buff is defined.
        /// </summary>
        [JsTreeMethod("removeBuff")]
        public void RemoveBuff(int buffId)
        {
            if(buffId == 0)
                return;
            
            if (activeBuffs_.ContainsKey(buffId))
            {
                var model = activeBuffs_[buffId];
                model.StackSize--;
                var playerData = CurrentPlayerPersistentData;
                ApplyBuffsStats(model.Buff.stats, false);
                // Published for every stack removed and before the model is dropped, so listeners
                // see the lowered StackSize.
                eventAggregator_.GetEvent<RemoveBuffEvent>().Publish(model);
                if (model.StackSize <= 0)
                {
                    playerData.ActiveBuffs.Remove(buffId);
                    activeBuffs_.Remove(buffId);
                    // Uses the same positive-duration check that InitializeBuffs_ uses when it
                    // adds models to timedBuffs_.
                    if (model.Buff.duration > 0.0f)
                    {
                        timedBuffs_.Remove(model);
                    }
                }
                else
                {
                    BuffData buffData = null;
                    if (playerData.ActiveBuffs.TryGetValue(buffId, out buffData))
                    {
                        buffData.StackSize = model.StackSize;
                    }
                }
                persistenceService_.Dirty();
            }
            else
            {
                if (dataContext_.buffs.ContainsKey(buffId))
                {
                    var buff = dataContext_.buffs[buffId];
                    Log.Warning("Buff [{0}] {1} is not active", buff.id, buff.title);
                }
            }
        }
        
        /// <summary>
        /// Unknown codes give false. Personal stats are checked on the current character, giving
        /// false when none is selected; all others are checked on the shared statistics logic.
        /// </summary>
        public bool HasActiveStatistic(string statCode)
        {
            Zallanex.DataLayer.GeneratedAmf.Stats stat;
            if(!dataContext_.stats.TryGetValue(statCode, out stat))
                return false;
            if (stat.personalNew)
            {
                return CurrentPlayerCharacter != null ? CurrentPlayerCharacter.HasStatistic(statCode) : false;
            }
            else
            {
                return sharedStatisticsLogic_.HasStatistic(statCode);
            }
        }
        
        /// <summary>
        /// Sends personal stats to the current character and all others to the shared statistics.
        /// Any failure, such as an unknown code or no character yet, is logged and returns a fresh
        /// GameStatistic that this class does not keep, instead of throwing.
        /// </summary>
        public GameStatistic GetStatistic(string statCode)
        {
            try
            {
                var stat = dataContext_.stats[statCode];
                if (stat.personalNew)
                {
                    return CurrentPlayerCharacter.GetStatistic(statCode);
                }
                else
                {
                    return sharedStatisticsLogic_.GetStatistic(statCode);
                }
            }
            catch(Exception exception)
            {
                string errorMessage = string.Format("Unable to get statistic [{0}]", statCode);
                Debug.LogError(string.Format("{0}:\n{1}", errorMessage, exception.FullMessage()));
                return new GameStatistic();
            }
        }

        /// <summary>
        /// Unlike GetStatistic, this rejects non-personal stats and rethrows failures wrapped with
        /// the stat code. The actor need not be the current one; GetPlayerCharacter creates its
        /// character on demand.
        /// </summary>
        public GameStatistic GetPersonalStatistic( int actorId, string statCode )
        {
            try
            {
                var stat = dataContext_.stats[statCode];
                if(!stat.personalNew)
                    throw new InvalidOperationException(string.Format("[{0}] - {1} is not personal stat", stat.code, stat.title));
                var character = GetPlayerCharacter( actorId );
                return character.GetStatistic(statCode);
            }
            catch( Exception exception )
            {
                string errorMessage = string.Format( "Unable to get statistic [{0}]", statCode );
                Debug.LogError( string.Format( "{0}:\n{1}", errorMessage, exception.FullMessage() ) );
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// Sets the stat to the amount truncated toward zero, so 7.9 becomes 7 and -2.5 becomes -2.
        /// Errors raised here are logged and rethrown wrapped.
        /// </summary>
        [JsTreeMethod("setAttr")]
        public void SetAttribute(string statCode, double amount)
        {
            if(m_overrideAddAttr != null)
            {
                m_overrideAddAttr(statCode, (int)amount, false);
                    return;
            }
            try
            {
                var stat = GetStatistic(statCode);
                stat.Value = (int)amount;
            }
            catch(Exception exception)
            {
                string errorMessage = string.Format("Unable to set stat [{0}] to {1}", statCode, amount);
                Debug.LogError(string.Format("{0}:\n{1}", errorMessage, exception.FullMessage()));
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// Adds the amount, truncated toward zero, to the stat. With m_overrideAddAttr set, the
        /// call goes there instead with the add flag true.
        /// </summary>
        [JsTreeMethod("addAttr")]
        public void JsTreeAddAttribute(string statCode, double amount)
        {

            if(m_overrideAddAttr != null)
            {
                m_overrideAddAttr(statCode, (int)amount, true);
                    return;
            }

            try
            {
                var stat = GetStatistic(statCode);
                stat.Value += (int)amount;
            }
            catch(Exception exception)
            {
                string errorMessage = string.Format("Unable to change stat [{0}] by {1}", statCode, amount);
                Debug.LogError(string.Format("{0}:\n{1}", errorMessage, exception.FullMessage()));
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// Works on any actor's personal stat; errors are logged and not rethrown.
        /// </summary>
        [JsTreeMethod("setActorAttr")]
        public void SetActorAttribute( int actorId, string statCode, double amount )
        {
            try
            {
                var stat = GetPersonalStatistic( actorId, statCode );
                stat.Value = (int)amount;
            }
            catch( Exception exception )
            {
                Log.Error("Unable to set actor [{0}] attribute [{1}] = {2}:\n {3}", actorId, statCode, amount, exception.FullMessage());
            }
        }

        /// <summary>
        /// Adds the item record to the given actor's inventory, creating that character on demand;
        /// errors are logged and not rethrown.
        /// </summary>
        [JsTreeMethod("giveItem")]
        public void GiveItem( int actorId, int itemId )
        {
            try 
            {
                var character = GetPlayerCharacter( actorId );
                character.GetInventory().Add( dataContext_.items[itemId] );
            }
            catch(Exception exception ) 
            {
                Log.Error("Unable to give item [{0}] to [{1}] - {2}:\n{3}", itemId, CurrentPlayerCharacter.Actor.id, CurrentPlayerCharacter.Actor.title, exception.FullMessage());
            }
        }

        /// <summary>
        /// Removes the item by id from the given actor's inventory; errors are logged and not
        /// rethrown.
        /// </summary>
        [JsTreeMethod("takeItem")]
        public void TakeItem( int actorId, int itemId )
        {
            try 
            {
                var character = GetPlayerCharacter( actorId );
                character.GetInventory().RemoveById( itemId );
            }
            catch( Exception exception ) 
            {
                Log.Error("Unable to take item [{0}] from [{1}] - {2}:\n{3}", itemId, CurrentPlayerCharacter.Actor.id, CurrentPlayerCharacter.Actor.title, exception.FullMessage());
            }
        }

        /// <summary>
        /// Adds the truncated amount to any actor's personal stat; errors are logged and not
        /// rethrown.
        /// </summary>
        [JsTreeMethod("addActorAttr")]
        public void AddActorAttribute( int actorId, string statCode, double amount )
        {
            try
            {
                var stat = GetPersonalStatistic( actorId, statCode );
                stat.Value += (int)amount;
            }
            catch( Exception exception )
            {
                Log.Error("Unable to set actor [{0}] attribute [{1}] = {2}:\n {3}", actorId, statCode, amount, exception.FullMessage());
            }
        }

        /// <summary>
        /// Picks one quiz at random; Unity's integer Random.Range excludes its upper bound, so the
        /// index lies in [0, Count).
        /// </summary>
        [JsTreeMethod("startQuizGame")]
        public void StartQuiz(int level)
        {
            var quizzes = dataContext_.quizzes.Values;
            var quiz = quizzes.ElementAt(UnityEngine.Random.Range(0, quizzes.Count));
            
            eventAggregator_.GetEvent<QuizGameStartEvent>().Publish(quiz);
        }

        /// <summary>
        /// Posts the work to the dispatcher instead of running it inside the script call. The
        /// switch event carries the current actor id (0 when none), the target id, both texts and
        /// onComplete. Non-fatal exceptions are logged, and the character is not changed here.
        /// </summary>
        [JsTreeMethod("switchPlayerActor")]
        public void SwitchPlayerActor(int actorId, string currentHeroText, string newHeroText, JsTreeMethod onComplete)
        {
            Dispatcher.Current.PostTask(() => Exceptions.TryFilterCatch(() =>
            {
                var currentActorId = CurrentPlayerCharacter != null && CurrentPlayerCharacter.Actor != null ?
                                                CurrentPlayerCharacter.Actor.id : 0;
                eventAggregator_.GetEvent<SwitchPlayerActorEvent>().Publish(
                    new SwitchPlayerActorEventArgs(currentActorId, actorId, currentHeroText, newHeroText, onComplete));
            },
            Exceptions.NotFatal,
            (ex) =>
            {
                Log.Error("Unable to set player actor to [{0}]", (int)actorId);
            }));
        }


	#region CACL LEVELS FOR PLAYER


	    /// <summary>
	    /// Star experience is the sum of all physical and social attribute values, minus what
	    /// non-item buffs add to them; item buff bonuses still count. Strength 12 with a +3
	    /// non-item buff, plus charm 8, gives 12 - 3 + 8 = 17.
	    /// </summary>
	    public int CalcStarExp()
	    {
			var statGroup = dataContext_.statGroups [StatGroups.PhysicalAttributes];
			var stats = statGroup.StatsStatGroup.ToList ();
			statGroup = dataContext_.statGroups [StatGroups.SocialAttributes];
			stats.AddRange ( statGroup.StatsStatGroup.ToList () );
			var StarExp = 0;
			foreach (var stat in stats) 
			{
				var s = GetStatistic(stat.code);
				if(s != null)
				{
					StarExp += s.Value;
					StarExp -= GetNonItemBuffsValueForStat(stat.code);
				}
			}
			return StarExp;
	    }

		/// <summary>
		/// Sums the stat's amount over active buffs whose type is not Item; each buff is counted
		/// once, whatever its stack size.
		/// </summary>
		public int GetNonItemBuffsValueForStat(string statCode)
		{
			int sum = 0;
			var buffs = GetBuffs ();
			foreach (var buff in buffs) 
			{
				if(buff.Value.Buff.BuffType.code != BuffTypes.Item)
				{
					if(buff.Value.Buff.stats != null)
					if(buff.Value.Buff.stats.ContainsKey(statCode))
						sum += buff.Value.Buff.stats[statCode];
				}
			}
			return sum;

		}

	    /// <summary>
	    /// Sorts star levels by threshold and returns the highest one the current experience
	    /// reaches, or null below the lowest. Thresholds 0, 20 and 50 with experience 35 give the
	    /// level at 20.
	    /// </summary>
	    public StarLevels CalcStarLevel()
	    {
	        var currentStarExp = CalcStarExp();
			var levels = dataContext_.starLevels.Values.OrderBy(level => level.stats).ToArray();
	        StarLevels current = null;

	        for (int i = 0; i < levels.Length; i++)
	        {
	            var check = levels[i];
	            if (currentStarExp >= check.stats)
	            {
	                current = check;
	            }
	            else
	            {
	                break;
	            }
	        }

	        return current;

	    }

		/// <summary>
		/// Sums the saved StarLevel value across every player record in the save, counting 0 for a
		/// record without one. Two characters at star levels 3 and 4 give 7.
		/// </summary>
		public int CalcSuperLevel()
		{
			int superLevel = 0;
			var playersData = persistenceService_.Data.PlayersData.Values;
			foreach (var pd in playersData) 
			{
				int pdLevel = 0;
				var stats = pd.StatisticValues;
				if(stats.ContainsKey(Zallanex.DataLayer.GeneratedAmf.Stats.StarLevel))
				{
					pdLevel = (int)stats[Zallanex.DataLayer.GeneratedAmf.Stats.StarLevel];
Debug.Log("GameLogic::CalcSuperLevel starLevel = " + pdLevel);
				}
				superLevel += pdLevel;
			}
Debug.Log("GameLogic::CalcSuperLevel superLevel = " + superLevel);
			return superLevel;
		}

	    /// <summary>
	    /// Star level records are keyed by level number, so the stored StarLevel stat is used
	    /// directly as the key; returns null when no record has that key.
	    /// </summary>
	    public StarLevels GetStarLevel()
	    {
	        var currentStarLevel = GetStatistic(Zallanex.DataLayer.GeneratedAmf.Stats.StarLevel).Value;
	        if (dataContext_.starLevels.ContainsKey(currentStarLevel)) {
	            return dataContext_.starLevels[currentStarLevel];
	        }
	        return null;
	    }

	    /// <summary>
	    /// Returns the record keyed one above the stored level, or null when there is none, as at
	    /// the top level.
	    /// </summary>
	    public StarLevels GetNextStarLevel() {
	        var currentStarLevel = GetStatistic(Zallanex.DataLayer.GeneratedAmf.Stats.StarLevel).Value + 1;
	        if (dataContext_.starLevels.ContainsKey(currentStarLevel)) {
	            return dataContext_.starLevels[currentStarLevel];
	        }
	        return null;
	    }

	    /// <summary>
	    /// Returns progress toward the next star level as an integer percent. Below the first
	    /// level, it is experience over the next threshold. Between levels, it is the share of the
	    /// gap covered, with experience clamped to the current threshold so a drop reports 0. At
	    /// the top level it is 100; with neither record it is 0. Thresholds 20 and 50 with
	    /// experience 35 give (35 - 20) * 100 / 30 = 50.
	    /// </summary>
	    public int GetPercentStarExp()
	    {
	        var starLevel = GetStarLevel();
			var nextStarLevel = GetNextStarLevel ();
			var starExp = CalcStarExp ();
			var percent = 0;
			if (starLevel == null && nextStarLevel != null) {
				percent = starExp * 100 / nextStarLevel.stats;
			} else if (starLevel != null && nextStarLevel != null) {
				if (starExp< starLevel.stats){
					starExp = starLevel.stats;
                }
				percent = (starExp- starLevel.stats) * 100 / (nextStarLevel.stats- starLevel.stats);
			} else if (starLevel != null && nextStarLevel == null) {
				percent = 100;
			}
			return percent;
	    }

	#endregion




    }
}
