/*
 * Keeps one quest plaque per quest id under content. A started-quest event adds a plaque, the
 * first game-started event adds plaques for every quest in the saved journal, and a new-game event
 * destroys them all. AddQuest_ skips ids that are already shown, ids missing from the quest data,
 * and quests whose model is aborted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using TalriTec.Mvvm;

using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;

using Ninject;
using UnityEngine;

namespace Zallanex.ViewModels
{
    // The player's current quests: a plaque for each quest that starts, and for those the save holds when the game starts.
    public class QuestJournalViewModel : ViewModelBase
    {
        [Inject]
        private MhlAmfTestDataContext Context { get; set; }

        [Inject]
        private IPersistenceService PersistenceService { get; set; }

        public GameObject content;

        /// <summary>
        /// Maps each quest id to its plaque; an entry whose plaque was destroyed reads as null and
        /// is replaced.
        /// </summary>
        private readonly Dictionary<int, QuestViewModel> quests_ = new Dictionary<int, QuestViewModel>();
        /// <summary>
        /// The restore from the save happens once, and later game-started events are ignored.
        /// </summary>
        private bool restored_;

        protected override void OnPostAwake()
        {
            AddSubscription(EventAggregator.GetEvent<QuestStartedEvent>().Subscribe(
                args => AddQuest_(args.Quest.id, args.StartCount, true)));
            AddSubscription(EventAggregator.GetEvent<GameStartedEvent>().Subscribe(OnGameStarted_));
            AddSubscription(EventAggregator.GetEvent<NewGameEvent>().Subscribe(OnNewGame_));
        }

        // A new game (the save dialog's reset) starts its own quests: the old game's leave the journal.
        private void OnNewGame_()
        {
            foreach (var view in quests_.Values)
            {
                if (view != null)
                {
                    Destroy(view.gameObject);
                }
            }
            // restored_ is not reset here, so the saved journal is not replayed after a new game.
            quests_.Clear();
        }

        private void OnGameStarted_(GameStartedEventArgs args)
        {
            if (restored_)
            {
                return;
            }
            restored_ = true;

            // Iterates a list made from the saved entries, so changes to the journal during
            // AddQuest_ cannot break the loop.
            foreach (var quest in PersistenceService.Data.QuestJournal.ToList())
            {
                // Restored quests pass false for isNew, while started ones pass true.
                AddQuest_(quest.Key, quest.Value.CompleteObjectives, false);
            }
        }

        private void AddQuest_(int questId, int startCount, bool isNew)
        {
            QuestViewModel view;
            if (quests_.TryGetValue(questId, out view) && view != null)
            {
                return;
            }
            if (!Context.quests.ContainsKey(questId))
            {
                Log.Warning("Quest [{0}] is not in the data", questId);
                return;
            }

            var quest = new QuestModel(questId, startCount);
            if (quest.State == EQuestState.eQS_ABORT)
            {
                return;
            }

            view = GenClassTextPrefab.CreateIn<global::Services.GUIGenClass.Prefabs.GenClassQuest, QuestViewModel>(content.transform);
            view.Init(quest, startCount, isNew);
            quests_[questId] = view;
        }
    }
}
