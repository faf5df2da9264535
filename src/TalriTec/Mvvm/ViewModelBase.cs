/*
 * Base for Unity view models that turn EventSystem pointer callbacks and scroll input into C#
 * events and bubble them to the nearest ancestor view model. Awake injects dependencies from
 * NiftyInsert.Container, ensures a CanvasGroup and calls OnAwake; Start calls OnStart and then the
 * one-time post-awake step. Tokens registered through AddSubscription are disposed on destruction,
 * before the OnDestruction hook runs.
 */
namespace TalriTec.Mvvm {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Reflection;
    using TalriTec;
    using TalriTec.Collections;
    using TalriTec.EventModel;
    using Zallanex.Infrastructure;
    using Ninject;
    using Ninject.Parameters;
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// View model base object.
    /// </summary>
    public abstract class ViewModelBase : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IMoveHandler, INotifyPropertyChanged, IPointerEnterHandler, IPointerExitHandler, IViewModel {
        public event EventHandler<ViewModelPointerEventArgs> Click;

        public event EventHandler<ViewModelPointerEventArgs> PointerUp;

        public event EventHandler<ViewModelPointerEventArgs> PointerDown;

        public event MouseInputEventHandler ScrollWheel;

        public event EventHandler<ViewModelPointerEventArgs> PointerEnter;

        public event EventHandler<ViewModelPointerEventArgs> PointerExit;

        public event EventHandler<ViewModelAxisEventArgs> PointerMove;

        public event PropertyChangedEventHandler PropertyChanged;

        [Inject]
        public IEventAggregator EventAggregator { get; private set; }
        /// <summary>
        /// Looked up again on every read. GetComponentInParent on the transform's parent searches
        /// that object and its ancestors, so the result is the nearest ViewModelBase above this
        /// one, never this one, and null at the hierarchy root.
        /// </summary>
        public ViewModelBase Parent { get { return transform.parent == null ? null : transform.parent.gameObject.GetComponentInParent<ViewModelBase>(); } }

        /// <summary>
        /// Set in Awake or CallPostAwake, whichever runs first, and null until then.
        /// </summary>
        public IKernel Container { get; private set; }

        #region Unity methods

        /// <summary>
        /// Every pointer handler here follows one pattern: return if the data is already used,
        /// raise its own event, then forward the same PointerEventData to the parent. A subscriber
        /// that calls Use() on the data stops the bubbling, because the next ancestor's check sees
        /// used set.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) {
            if (eventData.used) {
                return;
            }
            if (Click != null) {
                Click(this, new ViewModelPointerEventArgs(eventData));
            }
            if (Parent != null) {
                Parent.OnPointerClick(eventData);
            }
        }

        public void OnPointerDown(PointerEventData eventData) {
            if (eventData.used) {
                return;
            }
            if (PointerDown != null) {
                PointerDown(this, new ViewModelPointerEventArgs(eventData));
            }
            if (Parent != null) {
                Parent.OnPointerDown(eventData);
            }
        }

        public void OnPointerUp(PointerEventData eventData) {
            if (eventData.used) {
                return;
            }
            if (PointerUp != null) {
                PointerUp(this, new ViewModelPointerEventArgs(eventData));
            }
            if (Parent != null) {
                Parent.OnPointerUp(eventData);
            }
        }

        public void OnPointerEnter(PointerEventData eventData) {
            if (eventData.used) {
                return;
            }
            if (PointerEnter != null) {
                PointerEnter(this, new ViewModelPointerEventArgs(eventData));
            }
            if (Parent != null) {
                Parent.OnPointerEnter(eventData);
            }
        }

        public void OnPointerExit(PointerEventData eventData) {
            if (eventData.used) {
                return;
            }
            if (PointerExit != null) {
                PointerExit(this, new ViewModelPointerEventArgs(eventData));
            }
            if (Parent != null) {
                Parent.OnPointerExit(eventData);
            }
        }

        /// <summary>
        /// Navigation moves bubble the same way, wrapped in axis args instead of pointer args.
        /// </summary>
        public void OnMove(AxisEventData eventData) {
            if (eventData.used) {
                return;
            }
            if (PointerMove != null) {
                PointerMove(this, new ViewModelAxisEventArgs(eventData));
            }
            if (Parent != null) {
                Parent.OnMove(eventData);
            }
        }

        public bool InputFocus { get; private set; }

        #endregion

        /// <summary>
        /// Bubbles like the pointer events but uses Handled as the stop flag; the same args object
        /// is passed up, so a handler that sets Handled hides it from every ancestor.
        /// </summary>
        protected internal virtual void ProcessScrollWheel(MouseEventArgs args) {
            if (args.Handled) {
                return;
            }

            if (ScrollWheel != null) {
                ScrollWheel(this, args);
            }

            // Read once into a local because each read of Parent searches the hierarchy.
            var parent = Parent;
            if (parent != null) {
                parent.ProcessScrollWheel(args);
            }
        }

        #region Subscriptions

        /// <summary>
        /// Disposes each token and empties the list, so a later call disposes nothing twice.
        /// </summary>
        public void ClearAllSubscriptions() {
            foreach (var subscriptionToken in m_arSubscriptions) {
                subscriptionToken.Dispose();
            }
            m_arSubscriptions.Clear();
        }

        /// <summary>
        /// Subscriptions are released first, so OnDestruction runs with the list already empty.
        /// </summary>
        public void OnDestroy() {
            ClearAllSubscriptions();
            OnDestruction();
        }

        virtual protected void OnDestruction() { }
        #endregion

        #region Unity Methods
        //====================================================================================================
        // Unity Methods
        //====================================================================================================
        public void Awake() {
            // The injected flag is shared with CallPostAwake, so injection happens once whichever
            // runs first. An exception from injection, CanvasGroup setup or OnAwake is logged with
            // the object name and swallowed, skipping the rest of the try block.
            try {
                if (!injected) {
                    injected = true;
                    this.Container = NiftyInsert.Container;
                    this.Container.Inject(this);
                }
                if (RequiredCanvasGroup && gameObject.GetComponent<CanvasGroup>() == null) {
                    gameObject.AddComponent(typeof(CanvasGroup));
                }
                OnAwake();
            } catch (Exception e) {
                Log.Error("Error awaking [{0}]:\n{1}", this.name, e.FullMessage());
            }

            // Runs even after a caught exception; because DisplayName is the GameObject name, the
            // object is renamed to its concrete type name only when its name is empty.
            if (String.IsNullOrEmpty(DisplayName)) {
                DisplayName = GetType().Name;
            }
        }

        private List<SubscriptionToken> m_arSubscriptions = new List<SubscriptionToken>();

        public void AddSubscription(SubscriptionToken token) {
            m_arSubscriptions.Add(token);
        }

        virtual protected void OnAwake() { }
        #endregion

        #region Properties
        //====================================================================================================
        // Properties
        //====================================================================================================
        public void Start() {
            // OnStart runs before the post-awake step, so OnPostAwake sees what OnStart set; if
            // CallPostAwake was already called from elsewhere, this call does nothing.
            OnStart();
            CallPostAwake();
        }

        virtual protected void OnStart() { }

        public string DisplayName {
            get { return gameObject.name; }
            set {
                if (value != gameObject.name) {
                    gameObject.name = value;
                }
            }
        }

        private bool postAwakeCalled = false;
        private bool injected = false;

        public void CallPostAwake() {
            if (!postAwakeCalled) {
                postAwakeCalled = true;
                // Covers a call that arrives before Awake has injected the object.
                if (!injected) {
                    injected = true;
                    this.Container = NiftyInsert.Container;
                    this.Container.Inject(this);
                }
                OnPostAwake();
            }
        }
        virtual protected void OnPostAwake() { }

        /// <summary>
        /// A subclass returns false to keep Awake from adding a CanvasGroup; with true, one is
        /// added only if the GameObject has none.
        /// </summary>
        virtual protected bool RequiredCanvasGroup { get { return true; } }

        protected bool ThrowOnInvalidPropertyName { get; set; }
        #endregion

        #region Debug
        /// <summary>
        /// Calls are compiled only when the symbol Debug is defined. An unknown TypeDescriptor
        /// property name throws ArgumentException only if ThrowOnInvalidPropertyName is set.
        /// </summary>
        [System.Diagnostics.Conditional("Debug")]
        [System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string name) {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[name] == null) {
                string msg = "Invalid property name: " + name;

                if (this.ThrowOnInvalidPropertyName) {
                    throw new ArgumentException(msg, name);
                }
            }
        }
        #endregion

        #region Protected Members
        //====================================================================================================
        // Protected Members
        //====================================================================================================
        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The property that has a new value.</param>
        protected virtual void RaisePropertyChangedEvent(string propertyName) {
            // Copied to a local so a subscriber removed between the check and the call can't cause
            // a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
        #endregion
    }
}
