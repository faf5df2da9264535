/*
 * Event carrying a MatchMinigameCommands value; MatchMinigameController advances its screen state
 * on each publish.
 */
using TalriTec.EventModel;
using Zallanex.ViewModels;

namespace Zallanex.ViewModels
{
    public class MatchNextStateEvent : CompositeEvent<MatchMinigameCommands> { }
}
