/*
 * Carries the GuiWidgetViewModel of a closing window, fixed by the constructor, as the
 * WindowClosedEvent payload.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.ViewModels;

    public class WindowClosedEventArgs
    {
        /// <summary>
        /// The sender argument becomes Window and cannot be replaced later.
        /// </summary>
        public WindowClosedEventArgs(GuiWidgetViewModel sender)
        {
            this.Window = sender;
        }

        /// <summary>
        /// The window that is closing.
        /// </summary>
        public GuiWidgetViewModel Window { get; private set; }
    }

    public class WindowClosedEvent : CompositeEvent<WindowClosedEventArgs> { }
}
