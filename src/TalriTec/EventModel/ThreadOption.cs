namespace TalriTec.EventModel
{
    /// <summary>
    /// Specifies on which thread a subscriber's action will be executed.    
    /// </summary>
    public enum ThreadOption { 
        /// <summary>
        /// Specifies that the event subscriber will be called on the same thread that the event was published.
        /// </summary>
        PublisherThread, 
        
        /// <summary>
        /// Specifies that the event subscriber will be called on the UI thread. This is appropriate for event subscribers that create or interact with UI objects.
        /// </summary>
        UIThread, 
        
        /// <summary>
        /// Specifies that the event subscriber will be called on a background thread.
        /// </summary>
        BackgroundThread
    };
}
