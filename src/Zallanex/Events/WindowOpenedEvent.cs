/*
 * Carries the GuiWidgetViewModel of an opening window, fixed by the constructor, as the
 * WindowOpenedEvent payload.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;
    using Zallanex.ViewModels;

    public class WindowOpenedEventArgs
    {
        /// <summary>
        /// The sender argument becomes Window and cannot be replaced later.
        /// </summary>
        public WindowOpenedEventArgs(GuiWidgetViewModel sender)
        {
            this.Window = sender;
        }

        /// <summary>
        /// The window that is opening.
        /// </summary>
        public GuiWidgetViewModel Window { get; private set; }
    }

    public class WindowOpenedEvent : CompositeEvent<WindowOpenedEventArgs> { }
}
