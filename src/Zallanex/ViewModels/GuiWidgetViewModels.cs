/*
 * Holds two base classes for GUI windows that share the same Open, Close, Show and Hide API.
 * GuiWidget shows or hides a window through a CanvasGroup's alpha and Lock/Unlock.
 * GuiWidgetViewModel activates a content object and publishes WindowOpenedEvent and
 * WindowClosedEvent, which GuiViewModel listens to. In both classes, Open and Close change Visible
 * and then call the OnOpen or OnClose hook, while Show and Hide change only visibility.
 */
using TalriTec.Mvvm;
using Zallanex.Events;
using UnityEngine;

namespace Zallanex.ViewModels
{
    /// <summary>
    /// New version using canvas group to show and mute interactions.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup))]
    public abstract class GuiWidget : ViewModelBase
    {
        [SerializeField]
        public bool isModal;
        [SerializeField]
        public CanvasGroup canvasGroup;

        public void Close()
        {
            Visible = false;
            // OnClose runs on every call, even when the widget was already hidden.
            OnClose();
        }
        public void Open()
        {
            Visible = true;
            OnOpen();
        }
        public void Hide()
        {
	        Visible = false;
        }
		public void Show()
		{
			Visible = true;
		}

        public bool IsOpen
        {
            get { return Visible; }
            set
            {
                if (value) Open();
                else Close();
            }
        }

        public bool Visible
        {
            // Any alpha above 0 counts as visible.
            get { return canvasGroup.alpha > 0; }
            set
            {
                // Setting the current value does nothing, so the hooks fire only on a real change.
                if (Visible == value)
                    return;

                if (value)
                {
                    canvasGroup.alpha = 1;
                    canvasGroup.Unlock();
                    OnVisible();
                }
                else
                {
                    canvasGroup.alpha = 0;
                    canvasGroup.Lock();
                    OnHidden();
                }
            }
        }

        protected override void OnAwake()
        {
            // RequireComponent guarantees a CanvasGroup exists, so an unassigned field falls back
            // to it.
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }
        }

        protected virtual void OnHidden() {}
        protected virtual void OnVisible() {}
        protected virtual void OnOpen() {}
        protected virtual void OnClose() {}
    }

    /// <summary>
    /// Old version using activation of a content object.
    /// </summary>
	public abstract class GuiWidgetViewModel : ViewModelBase
	{
	    [SerializeField]
        public GameObject content;
        public bool isModal;
        public bool dontShowSmartphoneWhenClosed;

        #region IHide
        public void Close()
        {
            Visible = false;
            OnClose();
        }
        public void Open()
        {
            Visible = true;
            OnOpen();
        }
        public void Hide()
        {
	        Visible = false;
        }
		public void Show()
		{
			Visible = true;
		}

        public bool IsOpen
        {
            get { return Visible; }
            set
            {
                if (value) Open();
                else Close();
            }
        }

		public bool Visible
		{
			get { return content.activeInHierarchy; }
            set
			{
                // An unassigned content object or an unchanged value makes the setter do nothing.
                if (content == null || Visible == value)
                    return;

                // change visible value
                content.SetActive(value);

                // call extension events
				if (Visible)
				{
                    // The opened event is published before OnVisible; on hiding, OnHidden runs
                    // before the closed event.
                    EventAggregator.GetEvent<WindowOpenedEvent>().Publish(new WindowOpenedEventArgs(this));
					OnVisible();
				}
				else
				{
					OnHidden();
                    EventAggregator.GetEvent<WindowClosedEvent>().Publish(new WindowClosedEventArgs(this));
				}
			}
		}
		#endregion

        #region Overrideable
        protected virtual void OnHidden() {}
        protected virtual void OnVisible() {}
        protected virtual void OnOpen() {}
        protected virtual void OnClose() {}
        #endregion
	}
}
