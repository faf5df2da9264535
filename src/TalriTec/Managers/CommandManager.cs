/*
 * Runs the commands of each queue strictly one after another. Add enqueues a command and starts it
 * only when no command is current, and each completion starts the next one. CommandManager holds
 * one shared queue and makes separate queues whose commands run alongside the shared one.
 */
using System;
using System.Collections.Generic;
using TalriTec.Commands;

namespace TalriTec.Managers
{
    /// <summary>
    /// Runs its commands one at a time, in the order they were added.
    /// </summary>
    public class CommandQueue
    {
        private readonly Queue<Command> commands_ = new Queue<Command>();
        private Command current_;

        public void Add<T>(T command) where T : Command
        {
            lock (commands_)
            {
                commands_.Enqueue(command);
                // While a command runs, the new one only waits; it starts from that command's
                // completion.
                if (current_ != null)
                {
                    return;
                }
            }
            Next_();
        }

        public void Add(Action action)
        {
            Add(new DynamicCmd(action));
        }

        private void Next_()
        {
            Command next;
            lock (commands_)
            {
                // An empty queue leaves current_ null, so the next Add starts its command at once.
                current_ = commands_.Count > 0 ? commands_.Dequeue() : null;
                next = current_;
            }
            if (next == null)
            {
                return;
            }
            // A command that is already done is not started again but completed at once.
            if (next.done)
            {
                OnCompleted_(next);
                return;
            }
            // Subscribing before Start catches a command that completes within Start itself.
            next.CommandCompleted.Actions += OnCompleted_;
            next.Start();
        }

        private void OnCompleted_(Command command)
        {
            lock (commands_)
            {
                // Completions from a command that is no longer current are ignored, so one
                // completion cannot advance the queue twice.
                if (current_ != command)
                {
                    return;
                }
            }
            Next_();
        }
    }

    /// <summary>
    /// The main command queue, and new queues for work that runs beside it.
    /// </summary>
    public static class CommandManager
    {
        private static readonly CommandQueue main_ = new CommandQueue();

        public static void Add(Command command)
        {
            main_.Add(command);
        }

        public static void Add(Action action)
        {
            main_.Add(action);
        }

        public static void Add(Command command, CommandQueue queue)
        {
            queue.Add(command);
        }

        public static CommandQueue AddNewQueue()
        {
            return new CommandQueue();
        }
    }
}
