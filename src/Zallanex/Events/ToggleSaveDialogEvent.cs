/*
 * Declares ToggleSaveDialogEvent, an event with no argument data.
 */
namespace Zallanex.Events {
    using TalriTec.EventModel;

    public class ToggleSaveDialogEvent : CompositeEvent { }
}
