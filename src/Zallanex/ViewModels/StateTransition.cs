/*
 * One edge of a state machine keyed by integers. It holds a from-state, a command, the target
 * NextState, an optional guard and an optional action. myCompare tells a caller whether the edge
 * applies to a given state and command, and Action runs the attached action if one was given.
 */
using System;

namespace Zallanex.ViewModels
{
    class StateTransition
    {
        int currentState_ { get; set; }
        public int NextState { get; set; }
        int command_ { get; set; }
        Func<bool> condition_ { get; set; }
        Action action_ { get; set; }
        public StateTransition(int currentState, int nextState, int command) 
        {
            currentState_ = currentState;
            NextState = nextState;
            command_ = command;
        }
        
        /// <summary>
        /// Each longer constructor chains to the three-argument one, then adds its guard or action.
        /// </summary>
        public StateTransition(int currentState, int nextState, int command, Action action) : this(currentState, nextState, command)
        {
            action_ = action;
        }
        
        public StateTransition(int currentState, int nextState, int command, Func<bool> condition) : this(currentState, nextState, command)
        {
            condition_ = condition;
        }
        
        public StateTransition(int currentState, int nextState, int command, Func<bool> condition, Action action) : this(currentState, nextState, command)
        {
            condition_ = condition;
            action_ = action;
        }

        /// <summary>
        /// Matches when the state and command are equal and the guard returns true; a missing guard
        /// counts as true. For example, an edge built as (2, 3, 5) without a guard matches (2, 5).
        /// </summary>
        public bool myCompare(int type, int command) { return type == currentState_ && command == command_ && ( condition_ != null ? condition_() : true); }
        public void Action() { if (action_ != null) { action_(); } }
    }
}
