/*
 * Stands in for an update manager. A content update finishes at once by raising ContentReadyEvent
 * synchronously, and the availability flags, settings and config callback are plain properties
 * that keep default values until set.
 */
using System;
using TalriTec.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using TalriTec.FancyAmf;


namespace Zallanex.Infrastructure
{
    class FakeUpdateManager : IDisposable, IUpdateManager
    {
        public FakeUpdateManager ()
        {
        }

        #region IUpdateManager implementation
        public event Action ContentReadyEvent;

        /// <summary>
        /// The ignoreClientSettings flag is ignored, so both overloads behave the same.
        /// </summary>
        public void UpdateContent (bool ignoreClientSettings)
        {
            UpdateContent ();
        }

        public void UpdateContent ()
        {
            // The null check skips raising the event when nothing is subscribed. Subscribers run
            // on the caller's thread before UpdateContent returns.
            if (ContentReadyEvent != null)
            {
                ContentReadyEvent();
            }
        }

        public bool ContentUpdateAvailable {
            get;
            set;
        }
        public bool ClientUpdateAvailable {
            get;
            set;
        }
        public bool ClientUpdateRequired {
            get;
            set;
        }
        public ClientSettings ClientSettings {
            get;
            set;
        }
        public Func<ContextConfig, bool> UpdateRemoteConfig {
            get;
            set;
        }

        #endregion

        #region IDisposable implementation

        public void Dispose ()
        {
        }

        #endregion
    }
}
