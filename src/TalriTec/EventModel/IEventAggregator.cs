namespace TalriTec.EventModel
{
    /// <summary>
    /// Interface for the <see cref="EventAggregator"/> class
    /// </summary>
    public interface IEventAggregator
    {
        /// <summary>
        /// Get the <see cref="EventBase"/> derived type specified and retrieves an instance of it.
        /// </summary>
        /// <typeparam name="T">The type of event to retrieve. This must inherit from <see cref="EventBase"/>.</typeparam>
        /// <returns>A <typeparamref name="T"/> object.</returns>
        T GetEvent<T>() where T : EventBase, new();
    }
}
