using TalriTec.EventModel;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Events {
			/// <summary>
			/// Declares no argument type, unlike the start event, which carries Quizzes.
			/// </summary>
			public class QuizGameFinishEvent : CompositeEvent {
    }

    /// <summary>
    /// Event that starts the quiz game.
    /// </summary>
    public class QuizGameStartEvent : CompositeEvent<Quizzes> { }
}
