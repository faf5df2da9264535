/*
 * Holds a settable Dialogs record. It exposes jumping to a dialog level, jumping to a phrase, and
 * ending the dialog to JsTree scripts as goToDialogLevel, goToPhrase and endDialog.
 */
using System;
using Zallanex.DataLayer.GeneratedAmf;
using TalriTec.JsTree;

namespace Zallanex.Infrastructure
{
    [JsTreeClass("impact")]
    public interface IDialog
    {
        Dialogs Dialog { get; set; }

        [JsTreeMethod("goToDialogLevel")]
        void GoToDialogLevel(Int32 level);

        [JsTreeMethod("endDialog")]
        void EndDialog();

        [JsTreeMethod("goToPhrase")]
        void GoToPhrase(Int32 dialogPhraseId);
    }
}
