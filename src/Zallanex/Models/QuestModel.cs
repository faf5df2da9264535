/*
 * Tracks one quest's lifecycle and keeps its state and progress in the save data's QuestJournal,
 * keyed by quest id. The constructor either creates a new journal entry and starts the quest, or
 * reloads the saved state, aborting the quest if its end time has passed. SetState drives a chain
 * of handlers. Start runs initialization and moves on to doing, which hands the trigger a
 * listener; the listener's completion callback moves the quest to complete. Complete posts a later
 * move to end, which applies the reward impact and announces the next quest. Abort and complete
 * both remove the journal entry and may record a cooldown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using TalriTec.Data;
using TalriTec.FancyAmf;
using TalriTec.JsTree;
using TalriTec.Threading;
using TalriTec.Utils;
using UnityEngine;
using Zallanex.DataLayer.JsTree;

namespace Zallanex.Models
{
  public class QuestModel
  {
    /// <summary>
    /// Begins at default(EQuestState). SetState ignores a request equal to the current value.
    /// </summary>
    private EQuestState m_eState;
    private IEventAggregator m_events;
    private Quests m_quest;
    /// <summary>
    /// Progress count, seeded from the start count and later replaced by OnGoalValueChanged.
    /// </summary>
    private int m_iGoalValue;
    /// <summary>
    /// Goal maximum. It stays zero until the trigger first reports progress.
    /// </summary>
    private int m_iGoalTarget;
    /// <summary>
    /// Optional override. When it is null, ResourceOrigin resolves an origin from the container on
    /// each access.
    /// </summary>
    private IResourceOrigin m_resourceOrigin;

    private bool m_bIsHide;

    private int m_endQuestUnixTime;

    private IPersistenceService m_persistenceService;
    private SaveData m_persistentData;

    /// <summary>
    /// Held by reference, so SetState updates the entry in place without looking it up again.
    /// </summary>
    private QuestData m_questData;

    public QuestModel(int iQuestId, int iStartCount)
    {
      var data = NiftyInsert.Get<MhlAmfTestDataContext>();
      
      m_events = NiftyInsert.Get<IEventAggregator>();
      m_quest = data.quests[iQuestId];
      m_iGoalValue = iStartCount;
      m_iGoalTarget = 0;

      m_persistenceService = NiftyInsert.Get<IPersistenceService>();
      m_persistentData = m_persistenceService.Data;

      // No journal entry means a new quest. The entry is filled and added before SetState, because
      // OnStart reads and writes it by quest id.
      if (!m_persistentData.QuestJournal.ContainsKey(iQuestId))
      {
        m_questData = new QuestData();

        m_questData.Timestamp = TimeUtils.GetCurrentTimestamp();
        m_questData.CompleteObjectives = iStartCount;
        m_questData.QuestState = 1;

        m_persistentData.QuestJournal.Add(iQuestId, m_questData);

        SetState(EQuestState.eQS_START);
        // A new quest has no saved state, so the restore path below is skipped.
        return;
      }

      m_questData = m_persistentData.QuestJournal[iQuestId];
      m_bIsHide = m_questData.PlayerClickedQuest;

      //Check for quest termination
      int endQuestTime = GetEndQuestUnixTime();
      // An end time of 0 means no time limit. For example, a saved end of 1000 with a current time
      // of 1200 aborts the quest instead of resuming it.
      if (endQuestTime > 0 && endQuestTime <= TimeHelper.unixTime())
      {
        SetState(EQuestState.eQS_ABORT);
      }
      else
      {
        // Resumes the saved numeric state. Resuming DOING reruns OnDoing, which reinstalls the
        // trigger listener.
        SetState((EQuestState)m_questData.QuestState);
      }
      
      // If the saved state equals the default, SetState returned early and ran no handler. Restore
      // covers that case, but it acts only for DOING.
      if (m_eState == default(EQuestState))
        Restore();
    }

    public Quests QuestContext{ get { return m_quest; } }

    public EQuestState State{ get { return m_eState; } }

    /// <summary>
    /// The setter writes through to the journal entry by quest id, so that entry must still be
    /// present.
    /// </summary>
    public bool Hide {
      get{ return m_bIsHide; }
      set
      {
        m_bIsHide = value;
        m_persistentData.QuestJournal[m_quest.id].PlayerClickedQuest = value;
      }
    }

    /// <summary>
    /// Returns the saved end time cast to int. It returns 0 when the quest, save data, journal or
    /// entry is missing, and the constructor treats 0 as no limit.
    /// </summary>
    public int GetEndQuestUnixTime(){
      if (m_quest != null && m_persistentData != null && m_persistentData.QuestJournal != null && m_persistentData.QuestJournal.ContainsKey(m_quest.id)){
        return (int)m_persistentData.QuestJournal[m_quest.id].EndQuestUnixTime;
      }
      return 0;
    }

    /// <summary>
    /// The state is stored and the save is marked dirty before the handler runs. A handler that
    /// calls SetState again, as start does with doing, therefore overwrites it with the later
    /// state.
    /// </summary>
    public void SetState( EQuestState eState )
    {
      if (m_eState == eState)
        return;

      m_eState = eState;

      m_questData.QuestState = (int)m_eState;
      m_persistenceService.Dirty();

      switch (eState)
      {
        case EQuestState.eQS_START:
          OnStart();
          break;
        case EQuestState.eQS_DOING:
          OnDoing();
          break;
        case EQuestState.eQS_ABORT:
          OnAbort();
          break;
        case EQuestState.eQS_COMPLETE:
          OnComplete();
          break;
        case EQuestState.eQS_END:
          OnEnd();
          break;
        default:
          break;
      }
    }

    public bool IsComplete()
    {
      return m_eState == EQuestState.eQS_COMPLETE;
    }

    private IResourceOrigin ResourceOrigin{
      get { return m_resourceOrigin ?? NiftyInsert.Get<IResourceOrigin>(); }
    }

    public void SetResourceOrigin(IResourceOrigin ro)
    {
      m_resourceOrigin = ro;
    }

    /// <summary>
    /// Reinstalls the trigger listener for a quest already in DOING. Other states do nothing.
    /// </summary>
    public void Restore()
    {
      if (m_eState == EQuestState.eQS_DOING)
        OnDoing();
    }

    public int GetGoalValue()
    {
      return m_iGoalValue;
    }

    public int GetGoalTarget()
    {
      return m_iGoalTarget;
    }

    /// <summary>
    /// Runs initialization, then sets the deadline. For example, a liveTime of 3600 at unix time
    /// 1000 stores 4600, while a liveTime of 0 or less stores 0, meaning no deadline.
    /// </summary>
    private void OnStart()
    {
      m_quest.initialization.InvokeIfSet(ResourceOrigin);

      if (m_quest.liveTime > 0)
      {
        m_persistentData.QuestJournal[m_quest.id].EndQuestUnixTime = TimeHelper.unixTime() + m_quest.liveTime;
      }
      else
      {
        m_persistentData.QuestJournal[m_quest.id].EndQuestUnixTime = 0;
      }

      m_persistenceService.Dirty();

      // This nested SetState moves the quest straight into DOING within the same call.
      SetState(EQuestState.eQS_DOING);
    }

    private void OnDoing()
    {
      // The trigger receives a completion callback, the progress handler and the current goal
      // value as its starting count.
      m_quest.trigger.InvokeIfSet(new TriggerListener(
        delegate()
        {
          SetState(EQuestState.eQS_COMPLETE);
        },
        OnGoalValueChanged, m_iGoalValue));
    }

    private void OnAbort()
    {
      //Clear unfinished quest data
      m_persistentData.QuestJournal.Remove(m_quest.id);

      m_events.GetEvent<QuestAbortEvent>().Publish(new QuestAbortEventArgs(m_quest.id));

      //Set cooldown timer
      if (m_quest.cooldown > 0)
      {
        // The cooldown ends at now plus cooldown seconds. An existing repeatable record is updated
        // in place rather than added again.
        int endTime = TimeHelper.unixTime() + m_quest.cooldown;
        if(m_persistentData.RepeatableQuests.ContainsKey(m_quest.id))
        {
          m_persistentData.RepeatableQuests[m_quest.id].EndCooldownUnixtime = endTime;
        }
        else
        {
          var questCdData = new QuestCooldownData();
          questCdData.EndCooldownUnixtime = endTime;
          m_persistentData.RepeatableQuests.Add(m_quest.id, questCdData);
        }
        
        // The cooldown impact is scheduled one second after the cooldown ends. For example, a
        // cooldown of 60 schedules it 61 seconds later.
        Dispatcher.Current.PostTask(delegate
        {
          m_quest.cooldownImpact.InvokeIfSet();
        }, TimeSpan.FromSeconds(m_quest.cooldown + 1));
      }
      
      var result = m_quest.liveTimeImpact.InvokeIfSet(ResourceOrigin);
      // A failure is logged with the quest id and title and does not prevent the flush below.
      if (result.IsErr) Log.Error("Unable to invoke liveTimeImpact for quest [{0}] - {1}:\n{2}",
        m_quest.id, m_quest.title, result.Err.ValueOr(new Exception()).FullMessage());

      m_persistenceService.Flush();
    }

    private void OnComplete()
    {
      // Completion is published first. The id then moves from the journal to CompleteQuests, and a
      // duplicate is not added.
      m_events.GetEvent<QuestCompleteEvent>().Publish(new QuestCompleteEventArgs{Quest = m_quest});

      //Move finished quest data
      m_persistentData.QuestJournal.Remove(m_quest.id);
      if (!m_persistentData.CompleteQuests.Contains(m_quest.id))
        m_persistentData.CompleteQuests.Add(m_quest.id);
      
      //Set cooldown timer
      if(m_quest.cooldown > 0)
      {
        int endTime = TimeHelper.unixTime() + m_quest.cooldown;
        if(m_persistentData.RepeatableQuests.ContainsKey(m_quest.id))
        {
          m_persistentData.RepeatableQuests[m_quest.id].EndCooldownUnixtime = endTime;
        }
        else
        {
          var questCdData = new QuestCooldownData();
          questCdData.EndCooldownUnixtime = endTime;
          m_persistentData.RepeatableQuests.Add(m_quest.id, questCdData);
        }
        
        Dispatcher.Current.PostTask(delegate
        {
          m_quest.cooldownImpact.InvokeIfSet();
        }, TimeSpan.FromSeconds(m_quest.cooldown + 1));
      }
      
      // This path only marks the save dirty, unlike the abort path, which flushes.
      m_persistenceService.Dirty();

      // The move to END is posted to the dispatcher rather than run inside this call.
      Dispatcher.Current.PostTask(delegate
      {
        SetState(EQuestState.eQS_END);
      });
    }

    /// <summary>
    /// Clears the followup service's quest lock and applies the completion impact, logging any
    /// failure. It then starts the follow-up quest.
    /// </summary>
    private void OnEnd()
    {
      IFollowupService service = NiftyInsert.Get<IFollowupService>();
      service.LockByQuest = false;


      var result = m_quest.impact.InvokeIfSet(ResourceOrigin);
      if (result.IsErr) Log.Error("Unable to invoke onQuestComplete for quest [{0}] - {1}:\n{2}",
        m_quest.id, m_quest.title, result.Err.ValueOr(new Exception()).FullMessage());

      StartNextQuest();
    }

    private void StartNextQuest()
    {
      try
      {
        // A nextQuest of 0 means there is no follow-up. Otherwise a start event with count 0 is
        // published, and any exception from the lookup or publish is logged rather than
        // propagated.
        if (m_quest.nextQuest != 0)
        {
          MhlAmfTestDataContext data = NiftyInsert.Get<MhlAmfTestDataContext>();
          m_events.GetEvent<QuestStartedEvent>().Publish(
            new QuestStartedEventArgs{Quest = data.quests[m_quest.nextQuest], StartCount = 0});
        }
      }
      catch (Exception e)
      {
        Log.Error("Unable to start next quest for quest [{0}] - {1}, :\n{2}",
          m_quest.id, m_quest.title, e.ToString());
      }
    }
    
    /// <summary>
    /// Stores progress and target, then publishes them. The count is persisted only while the
    /// journal entry still exists, so an update after completion or abort leaves the journal
    /// untouched.
    /// </summary>
    private void OnGoalValueChanged( int iValue, int iMaxValue )
    {
      m_iGoalValue = iValue;
      m_iGoalTarget = iMaxValue;
      m_events.GetEvent<QuestGoalUpdatedEvent>().Publish(new QuestGoalUpdatedEventArgs(m_iGoalValue, m_iGoalTarget, m_quest));

      if (m_persistentData.QuestJournal.ContainsKey(m_quest.id))
      {
        m_persistentData.QuestJournal[m_quest.id].CompleteObjectives = iValue;
        m_persistenceService.Dirty();
      }
    }
  }
}
