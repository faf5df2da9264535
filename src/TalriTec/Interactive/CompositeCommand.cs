/*
 * Combines child ICommands into one command. CanExecute is true only when at least one child
 * counts and every counted child can execute, and Execute runs the counted children in
 * registration order. With activity monitoring on, a child implementing IActiveAware counts only
 * while IsActive. A child's CanExecuteChanged or IsActiveChanged is re-raised as this command's
 * CanExecuteChanged, whose handlers are held through weak references so subscribers are not kept
 * alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalriTec.Interactive
{
    public class CompositeCommand : ICommand
    {
        private readonly bool monitorCommandActivity_;
        private readonly List<ICommand> registeredCommands_ = new List<ICommand>();
        /// <summary>
        /// Created once so the same delegate is added to every child. Removal with the method group
        /// still works because delegates compare by target and method.
        /// </summary>
        private readonly EventHandler onRegisteredCommandCanExecuteChangedHandler_;
        /// <summary>
        /// Weak references to CanExecuteChanged subscribers, managed by WeakEventHandlerManager.
        /// </summary>
        private List<WeakReference> canExecuteChangedHandlers_;

        public CompositeCommand()
        {
            onRegisteredCommandCanExecuteChangedHandler_ = this.OnRegisteredCommandCanExecuteChanged_;
        }

        public CompositeCommand(bool monitorCommandActivity)
            : this()
        {
            monitorCommandActivity_ = monitorCommandActivity;
        }

        public event EventHandler CanExecuteChanged
        {
            add { WeakEventHandlerManager.AddWeakReferenceHandler(ref this.canExecuteChangedHandlers_, value, 2); }
            remove { WeakEventHandlerManager.RemoveWeakReferenceHandler(this.canExecuteChangedHandlers_, value); }
        }

        public virtual void RegisterCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            // Self-registration is refused, since CanExecute would call itself without end.
            if (command == this)
            {
                throw new ArgumentException("Cannot register composite command in itself");
            }

            lock (this.registeredCommands_)
            {
                // A duplicate, by List.Contains equality, throws.
                if (this.registeredCommands_.Contains(command))
                {
                    throw new InvalidOperationException("Cannot register same command twice");
                }

                this.registeredCommands_.Add(command);
            }

            command.CanExecuteChanged += onRegisteredCommandCanExecuteChangedHandler_;
            // Subscribers hear about the new child at once.
            this.OnCanExecuteChanged_();

            if (this.monitorCommandActivity_)
            {
                var activeAware = command as IActiveAware;
                if (activeAware != null)
                {
                    activeAware.IsActiveChanged += this.OnIsActiveChanged_;
                }
            }
        }

        public virtual void UnregisterCommand(ICommand command)
        {
            if (command == null)
            {
                throw new ArgumentNullException("command");
            }

            bool removed;
            lock (this.registeredCommands_)
            {
                removed = this.registeredCommands_.Remove(command);
            }

            // An unknown command is ignored without raising an event.
            if (removed)
            {
                command.CanExecuteChanged -= this.OnRegisteredCommandCanExecuteChanged_;
                this.OnCanExecuteChanged_();

                if (this.monitorCommandActivity_)
                {
                    var activeAware = command as IActiveAware;
                    if (activeAware != null)
                    {
                        activeAware.IsActiveChanged -= this.OnIsActiveChanged_;
                    }
                }
            }
        }

        private void OnRegisteredCommandCanExecuteChanged_(object sender, EventArgs e)
        {
            this.OnCanExecuteChanged_();
        }

        /// <summary>
        /// Active children A (can) and B (cannot) give false. No children, or only inactive ones,
        /// also give false.
        /// </summary>
        public virtual bool CanExecute(object parameter)
        {
            bool hasEnabledCommandsThatShouldBeExecuted = false;

            ICommand[] commandsAsArray;
            lock (this.registeredCommands_)
            {
                // The snapshot is taken under the lock, so child callbacks may register or
                // unregister while the loop runs.
                commandsAsArray = this.registeredCommands_.ToArray();
            }

            foreach (var command in commandsAsArray)
            {
                if (this.ShouldExecute_(command))
                {
                    if (!command.CanExecute(parameter))
                    {
                        return false;
                    }

                    hasEnabledCommandsThatShouldBeExecuted = true;
                }
            }

            return hasEnabledCommandsThatShouldBeExecuted;
        }

        public virtual void Execute(object parameter)
        {
            Queue<ICommand> commands_;
            lock (this.registeredCommands_)
            {
                // Eligibility is fixed when the queue is built, and CanExecute is not checked. An
                // exception from one child stops the rest.
                commands_ = new Queue<ICommand>(this.registeredCommands_.Where(this.ShouldExecute_));
            }

            while (commands_.Count > 0)
            {
                var command = commands_.Dequeue();
                command.Execute(parameter);
            }
        }

        /// <summary>
        /// Without monitoring, every child counts.
        /// </summary>
        protected virtual bool ShouldExecute_(ICommand command)
        {
            var activeAware = command as IActiveAware;
            if (this.monitorCommandActivity_ && activeAware != null)
            {
                return activeAware.IsActive;
            }

            return true;
        }

        public IList<ICommand> RegisteredCommands
        {
            get
            {
                IList<ICommand> commandList;
                lock (this.registeredCommands_)
                {
                    // Returns a copy, so callers cannot change the registry.
                    commandList = this.registeredCommands_.ToList();
                }

                return commandList;
            }
        }

        protected virtual void OnCanExecuteChanged_()
        {
            WeakEventHandlerManager.CallWeakReferenceHandlers(this.canExecuteChangedHandlers_);
        }

        /// <summary>
        /// IsActive changes alter which children count, so CanExecute may change.
        /// </summary>
        protected void OnIsActiveChanged_(object sender, EventArgs e)
        {
            this.OnCanExecuteChanged_();
        }
    }
}
