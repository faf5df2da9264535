/*
 * Shows dialogs one at a time, using a list of DialogData kept in persistence as the queue. Start
 * and minigame-start events add the dialog to the queue and open it only if no dialog view exists;
 * otherwise it waits there. On start and after each completion, NextDialog_ opens the queue head
 * and picks a plain dialog or a dialog with minigame by the stored minigame id. Completion removes
 * the dialog's entries, publishes window-closed, destroys both views and moves on.
 */
using System;
using System.Collections.Generic;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.ViewModels;
using Ninject;
using Services.GUIGenClass.Prefabs;
using UnityEngine;

namespace Zallanex.Controllers
{
    public class DialogController : ViewModelBase {
        private DialogViewModel dialogViewModel_;
        private DialogMiniGameViewModel dialogMinigameViewModel_;

        [Inject]
        private IPersistenceService Persistence { get; set; }

        [Inject]
        private ZallanexAmfTestDataContext Context { get; set; }

        /// <summary>
        /// The queue is read from persistence data on every access rather than held here.
        /// </summary>
        private List<DialogData> IncomingDialogsQueue {
            get { return Persistence.Data.CurrentDialogsQueue; }
        }

        protected override void OnAwake() {
            EventAggregator.GetEvent<DialogStartEvent>().Subscribe(OnDialogStartedEvent_);
            EventAggregator.GetEvent<DialogMinigameStartEvent>().Subscribe(DialogMinigameStartEventHandler_);
            EventAggregator.GetEvent<DialogCompleteEvent>().Subscribe(OnDialogCompletEvent_);
        }

        protected override void OnStart() {
            NextDialog_();
        }

        /// <summary>
        /// The minigame id is saved on the queue entry only when the dialog opened now; if another
        /// dialog was showing, the entry keeps whatever minigame id it had.
        /// </summary>
        private void CreateMinigame_(Dialogs dialog, Minigames minigame) {
            if (CreateDialog_(dialog)) {
                DialogData dialogInQueue = IncomingDialogsQueue.Find(i => i.DialogId == dialog.id);
                if (dialogInQueue != null)
                    dialogInQueue.MinigameId = minigame.id;

                if (dialog.Minigame != null) {
                    // The minigame view is a component on the same object as the dialog view.
                    dialogMinigameViewModel_ = dialogViewModel_.GetComponent<DialogMiniGameViewModel>();
                    dialogMinigameViewModel_.Initialize(dialog.Minigame, minigame);
                }
            }
            else
                Logger.AddRecord(string.Format("Dialog [{0}] does not contain minigame", dialog.id), Logger.LoggerLevel.WARNING);

            System.Log.Info ("Dialog Minigame {0}", minigame.id);
        }

        private void DialogMinigameStartEventHandler_(DialogMinigameStartEventArgs obj) {
            CreateMinigame_(obj.Dialog, obj.Minigame);
        }

        private void OnDialogStartedEvent_(DialogStartEventArgs obj) {
            CreateDialog_(obj.Dialog);
        }

        private bool CreateDialog_(Dialogs dialog) {
            // One entry per dialog id is added even when the dialog is not opened, so it is shown
            // later by NextDialog_.
            if (IncomingDialogsQueue.Find(i => i.DialogId == dialog.id) == null)
                IncomingDialogsQueue.Add(new DialogData(dialog.id));

            // Only one dialog can be shown at the same time.
            if (dialogViewModel_ != null) {
                Log.Warning("Dialog '{0}' tries to override dialog '{1}'", dialog.id, dialogViewModel_.Dialog != null ? dialogViewModel_.Dialog.id.ToString() : "(unknown)");
                return (false);
            }

            // The view is created under this controller's transform.
            dialogViewModel_ = GenClassTextPrefab.CreateIn<GenClassDialog, DialogViewModel>(transform);
            dialogViewModel_.StartDialog(dialog);
            EventAggregator.GetEvent<WindowOpenedEvent>().Publish(new WindowOpenedEventArgs(dialogViewModel_));

            return (true);
        }

        private void NextDialog_() {
            if (IncomingDialogsQueue.Count == 0)
                return;

            Dialogs currentDialogForm = null;
            DialogData currentDialog = IncomingDialogsQueue[0];
            Minigames minigameForm = null;


            // A head entry whose id is not in Context.dialogs opens nothing and stays at the head
            // of the queue.
            if (Context.dialogs.TryGetValue(currentDialog.DialogId, out currentDialogForm)) {
                // If the minigame id is not found, minigameForm stays null and the plain dialog is
                // opened.
                Context.minigames.TryGetValue(currentDialog.MinigameId, out minigameForm);

                if (minigameForm == null) {
                    CreateDialog_(currentDialogForm);
                }
                else {
                    CreateMinigame_(currentDialogForm, minigameForm);
                }
            }

        }

        private void OnDialogCompletEvent_(DialogCompleteEventArgs obj) {
            // Removes every entry with this id, including duplicates, before the next head is
            // chosen.
            IncomingDialogsQueue.RemoveAll(i => i.DialogId == obj.Dialog.id);
            EventAggregator.GetEvent<WindowClosedEvent>().Publish(new WindowClosedEventArgs(dialogViewModel_));

            if(dialogViewModel_ != null)
                UnityEngine.Object.Destroy(dialogViewModel_.gameObject);

            if(dialogMinigameViewModel_ != null)
                UnityEngine.Object.Destroy(dialogMinigameViewModel_.gameObject);

            dialogViewModel_ = null;
            dialogMinigameViewModel_ = null;
            NextDialog_();
        }
    }
}
