/*
 * Creates and destroys the minigame entry and finish panels under this transform in response to
 * global events. A started minigame creates an entry panel, and the entry-close event destroys it.
 * The end-of-minigame event creates a finish panel with the minigame, its victory flag and its
 * trigger action, and the complete event destroys it. Each field holds only the latest panel, so a
 * close destroys whichever panel was created last.
 */
using System;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Events;
using Ninject;
using TalriTec.EventModel;
using Services.GUIGenClass.Prefabs;
using Zallanex.Commands;

namespace Zallanex.ViewModels
    {
    public class MinigameCotroller : ViewModelBase
    {
        private MinigameEntry  minigameEntry_;
        private MinigameFinish minigameFinish_;


        /// <summary>
        /// Subscribes once on awake, and these handlers are not removed here.
        /// </summary>
        protected override void OnPostAwake()
        {
            IEventAggregator eventAggregator = NiftyInsert.Get<IEventAggregator>();

            eventAggregator.GetEvent<MinigameStartedEvent>().Subscribe(EntryOpenHandle_);
            eventAggregator.GetEvent<MinigameEntryCloseEvent>().Subscribe(EntryCloseHandle_);
            eventAggregator.GetEvent<EndOfMinigameEvent>().Subscribe(EndOfMiniGameEventHandle_);
            eventAggregator.GetEvent<MinigameCompleteEvent>().Subscribe(FinishCloseHandle_);
        }

        private void EntryOpenHandle_(Minigames obj)
        {
            minigameEntry_ = GenClassTextPrefab.CreateIn<GenClassMinigameEnter, MinigameEntry>(transform);
            minigameEntry_.Initialize(obj);
        }

        private void EndOfMiniGameEventHandle_(EndOfMinigameEventArgs obj)
        {
            minigameFinish_ = GenClassTextPrefab.CreateIn<GenClassMinigameFinish,MinigameFinish>(transform);
            minigameFinish_.Initialize(obj.Minigame, obj.IsVictory, obj.TriggerAction);
        }

        private void EntryCloseHandle_()
        {
            Destroy(minigameEntry_.gameObject);
        }

        private void FinishCloseHandle_(MinigameCompleteEventArgs args)
        {
            Destroy(minigameFinish_.gameObject);
        }
    }
    }
