/*
 * Start runs Execute, and the subclass calls Complete when its work ends, or Error to mark failure
 * first. Complete acts only once: it sets done, runs Result, writes a Logger record when autoLog
 * is set, and then dispatches CommandCompleted. DynamicCmd runs its action and completes within
 * the same call.
 */
using System;

namespace TalriTec.Commands
{
    /// <summary>
    /// A step of work that says when it is done; queues run them one after another.
    /// </summary>
    public abstract class Command
    {
        public bool done;
        public bool failed;
        public bool autoLog;
        public string comment;

        protected Command()
        {
            CommandCompleted = new EventDispatcher<Command>();
        }

        public EventDispatcher<Command> CommandCompleted { get; private set; }

        public void Start()
        {
            Execute();
        }

        public abstract void Execute();

        public virtual void Result()
        {
        }

        public void Complete()
        {
            // Later calls do nothing, so listeners hear a command at most once.
            if (done)
            {
                return;
            }
            done = true;
            Result();
            if (autoLog)
            {
                Logger.AddRecord("Command completed: " + GetType().Name, comment);
            }
            CommandCompleted.Dispatch(this);
        }

        protected void Error()
        {
            failed = true;
            Complete();
        }
    }

    /// <summary>
    /// Runs an action as a command.
    /// </summary>
    public class DynamicCmd : Command
    {
        private readonly Action action_;

        public DynamicCmd(Action action)
        {
            action_ = action;
        }

        public override void Execute()
        {
            // If the action throws, Complete is not reached and the command stays not done.
            action_();
            Complete();
        }
    }
}
