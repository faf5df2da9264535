using System;

namespace TalriTec.EventModel
{
    /// <summary>
    /// Defines a delegate
    /// </summary>
    public interface IDelegateReference
    {
        /// <summary>
        /// Returns the referenced <see cref="Delegate"/>
        /// </summary>
        Delegate Target { get; }
    }
}
