using System;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;

namespace TalriTec {
    
    namespace Interactive {
        /// <summary>
        /// ICommand whose action and optional predicate take the command parameter cast to T. A
        /// null parameter with a value-type T fails on unboxing, and a parameter of another type
        /// throws InvalidCastException.
        /// </summary>
        public class DelegateCommand<T> : ICommand {
            readonly Action<T> execute_;
            readonly Predicate<T> canExecute_;

            /// <summary>
            /// Stays null until the first subscription. Entries hold only weak references to the
            /// handler delegates.
            /// </summary>
            List<WeakReference> canExecuteHandlers_;


            public DelegateCommand(Action<T> execute)
               : this(execute, null) {
            }
            /// <summary>
            /// The execute delegate is required. A null canExecute means the command can always
            /// execute.
            /// </summary>
            public DelegateCommand(Action<T> execute, Predicate<T> canExecute) {
                if (execute == null)
                    throw new ArgumentNullException("execute");
                execute_ = execute;
                canExecute_ = canExecute;
            }

            public event EventHandler CanExecuteChanged {
                add {
                    // Only the delegate is held weakly. A handler that nothing else keeps alive
                    // may be collected and silently stop being called. The list starts with room
                    // for two handlers.
                    WeakEventHandlerManager.AddWeakReferenceHandler(ref canExecuteHandlers_, value, 2);
                }
                remove {
                    // Removes every entry equal to value, so a handler added twice goes in one
                    // call. It also drops entries that have already been collected.
                    WeakEventHandlerManager.RemoveWeakReferenceHandler(canExecuteHandlers_, value);
                }
            }

            public bool CanExecute(Object parameter) {
                // Without a predicate this is always true, and the parameter is not even cast.
                return canExecute_ == null ? true : canExecute_((T)parameter);
            }

            public void Execute(Object parameter) {


                execute_((T)parameter);

            }

            /// <summary>
            /// Raises the <see cref="CanExecuteChanged" /> event.
            /// </summary>
            public void RaiseCanExecuteChanged() {
                OnCanExecuteChanged();
            }

            /// <summary>
            /// Protected virtual method to raise CanExecuteChanged event
            /// </summary>
            protected virtual void OnCanExecuteChanged() {
                // Handlers receive a null sender and EventArgs.Empty, most recently subscribed
                // first.
                WeakEventHandlerManager.CallWeakReferenceHandlers(canExecuteHandlers_);
            }
        }

        /// <summary>
        /// Parameterless variant: CanExecute and Execute ignore the parameter entirely.
        /// </summary>
        public class DelegateCommand : ICommand {
            readonly Action execute_;
            readonly Func<bool> canExecute_;

            List<WeakReference> canExecuteHandlers_;

            #region Constructors

            public DelegateCommand(Action execute)
                : this(execute, null) {
            }


            public DelegateCommand(Action execute, Func<bool> canExecute) {
                if (execute == null)
                    throw new ArgumentNullException("execute");
                execute_ = execute;
                canExecute_ = canExecute;
            }

            #endregion
            /// <summary>
            /// Occurs when changes occur that affect whether or not the command should execute.
            /// </summary>

            public event EventHandler CanExecuteChanged {
                add {
                    // Same weak-reference rules as the generic command: a handler that is not
                    // otherwise referenced may be collected.
                    WeakEventHandlerManager.AddWeakReferenceHandler(ref canExecuteHandlers_, value, 2);
                }
                remove {
                    WeakEventHandlerManager.RemoveWeakReferenceHandler(canExecuteHandlers_, value);
                }
            }

            /// <summary>
            /// Defines the method that determines whether the command can execute in its current state.
            /// </summary>
            /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
            /// <returns>
            /// true if this command can be executed; otherwise, false.
            /// </returns>
            public bool CanExecute(Object parameter) {
                return canExecute_ == null ? true : canExecute_();
            }

            /// <summary>
            /// Defines the method to be called when the command is invoked.
            /// </summary>
            /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
            public void Execute(Object parameter) {
                execute_();
            }

            #region Public Methods

            /// <summary>
            /// Raises the <see cref="CanExecuteChanged" /> event.
            /// </summary>
            public void RaiseCanExecuteChanged() {
                OnCanExecuteChanged();
            }

            /// <summary>
            /// Protected virtual method to raise CanExecuteChanged event
            /// </summary>
            protected virtual void OnCanExecuteChanged() {
                WeakEventHandlerManager.CallWeakReferenceHandlers(canExecuteHandlers_);
            }
            #endregion

        }



        /// <summary>
        /// Keeps event subscribers as weak references to their delegates. Collected entries are
        /// pruned lazily, whenever the list is raised or a handler is removed.
        /// </summary>
        internal static class WeakEventHandlerManager {
            internal
               static void AddWeakReferenceHandler(
                  ref List<WeakReference> handlers,
                  EventHandler handler
               ) {
                // -1 asks for the list's default capacity.
                AddWeakReferenceHandler(ref handlers, handler, -1);
            }

            internal
               static void AddWeakReferenceHandler(
                  ref List<WeakReference> handlers,
                  EventHandler handler,
                  int defaultListSize
               ) {
                // The list is created on first add, which is why it is passed by ref.
                if (handlers == null) {
                    handlers = (defaultListSize > 0 ?
                       new List<WeakReference>(defaultListSize) :
                       new List<WeakReference>());
                }

                handlers.Add(new WeakReference(handler));
            }

            internal
               static void CallWeakReferenceHandlers(
                  List<WeakReference> handlers
               ) {
                if (handlers != null) {
                    // Take a snapshot of the handlers before we call out to them since the 
                    // handlers could cause the array to me modified while we are reading it.

                    var callees = new EventHandler[handlers.Count];
                    var count = 0;

                    // Walking backwards keeps RemoveAt from shifting entries not yet visited. The
                    // snapshot therefore holds the newest subscriber first: with handlers A, B, C
                    // added in that order, calls run C, B, A.
                    for (var i = handlers.Count - 1; i >= 0; i--) {
                        var reference = handlers[i];
                        var target = reference.Target as EventHandler;
                        if (target == null) {
                            // The referenced object was garbage collected, remove the weak reference
                            handlers.RemoveAt(i);
                        } else {
                            callees[count++] = target;
                        }
                    }

                    // Call the handlers that we snapshotted
                    for (var i = 0; i < count; i++)
                        callees[i](null, EventArgs.Empty);
                }
            }

            internal
               static void RemoveWeakReferenceHandler(
                  List<WeakReference> handlers,
                  EventHandler handler
               ) {
                if (handlers != null) {
                    for (var i = handlers.Count - 1; i >= 0; i--) {
                        var reference = handlers[i];
                        var existingHandler = reference.Target as EventHandler;
                        // Delegate equality compares target and method, so an equal but separately
                        // created delegate still matches.
                        if ((existingHandler == null) ||
                           (existingHandler == handler)
                        ) {
                            // Clean up old handlers that have been collected
                            // in addition to the handler that is to be removed.
                            handlers.RemoveAt(i);
                        }
                    }
                }
            }

        }

    }

}
