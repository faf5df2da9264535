/*
 * Parameterless event that advances ControllerMatchState one match step per publish.
 */
using TalriTec.EventModel;

namespace Zallanex.ViewModels
{
    public class ControllerMatchStateNextEvent : CompositeEvent { }
}
