/*
 * Tracks open GUI windows through the WindowOpened and WindowClosed events and keeps one modal
 * window at a time. Opening a modal window closes the other entries of modalWindows, and an
 * incoming call closes them all. DontDestroyOnLoad keeps this object, and its tracking, across
 * scene loads.
 */
using TalriTec.Mvvm;
using Zallanex.Events;
using Zallanex.Services;
using Ninject;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Zallanex.ViewModels
{
	public class GuiViewModel : ViewModelBase
	{
        public HashSet<GuiWidgetViewModel> windows = new HashSet<GuiWidgetViewModel>();
        public HashSet<GuiWidgetViewModel> modalWindows = new HashSet<GuiWidgetViewModel>();

	    protected override void OnAwake()
        {
            Object.DontDestroyOnLoad(gameObject);
            EventAggregator.GetEvent<WindowOpenedEvent>().Subscribe((a) => WindowOpened(a.Window));
            EventAggregator.GetEvent<WindowClosedEvent>().Subscribe((a) => WindowClosed(a.Window));
            // Passing null means no window is kept, so every modal window in the set is closed.
            EventAggregator.GetEvent<IncomingCallEvent>().Subscribe((a) => UpdateModal_(null));
	    }
        private void WindowOpened(GuiWidgetViewModel window)
	    {
            windows.Add(window);
            if (window.isModal)
            {
                UpdateModal_(window);
            }
	    }

        private void WindowClosed(GuiWidgetViewModel window)
	    {
            windows.Remove(window);
            if (window.isModal)
            {
                modalWindows.Remove(window);
            }
	    }

        private void UpdateModal_(GuiWidgetViewModel openedWindow)
	    {
            var parallelModal = true;
            // The loop runs over a copy, so windows removed from the set while they close don't
            // disturb it.
            foreach (var w in modalWindows.ToList())
            {
                if (w != null && w != openedWindow)
                {
                    // close the window
                    w.Close();

                    if (!w.isModal)
                    {
                        modalWindows.Remove(w);
                    }
                }
                else
                {
                    // Reached when the opened window is already in the set (or an entry is null),
                    // which stops it from being added again.
                    parallelModal = false;
                }
            }

            if (parallelModal && openedWindow != null)
            {
                modalWindows.Add(openedWindow);
            }
	    }

        private void Update()
	    {
	    }

    }
}
