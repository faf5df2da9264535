using TalriTec.EventModel;
using TalriTec.Mvvm;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.ViewModels
{
    /// <summary>
    /// Мвиви вьюхи для конкретного матча, должна вызывать
    /// что то в родителе, то есть по факту действие происходит здесь
    /// </summary>
    public class MatchBaseStateViewModel : ViewModelBase
    {
        protected MatchData MatchData_ { get; set; }

        public MatchBaseStateViewModel()
        {
        }

        /// <summary>
        /// Overrides should call base, otherwise MatchData_ stays unset for derived states.
        /// </summary>
        public virtual void Initialize(MatchData matchData)
        {
            MatchData_ = matchData;
        }

        protected void NextState(MatchMinigameCommands matchCommand)
        {
            // Goes through the shared aggregator, so this view model needs no reference to whoever
            // handles the transition.
            EventAggregator.GetEvent<MatchNextStateEvent>().Publish(matchCommand);
        }
    }
}
