/*
 * Provides a persistence service that does nothing: saving, flushing, starting a new game, marking
 * dirty and updating are all empty methods.
 */
using TalriTec.Infrastructure;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using TalriTec.FancyAmf;
using System.Threading;


namespace Zallanex.Infrastructure
{
    class FakePersistenceService : IPersistenceService
    {
        public FakePersistenceService() {}

        #region IPersistenceService implementation
        public void SaveTo (string path)
        {
        }

        public void Flush ()
        {
        }

        public void NewGame ()
        {
        }

        public void Dirty ()
        {
        }

        public void Update ()
        {
        }

        public System.Threading.ManualResetEvent SaveCompleteEvent {
            get;
            set;
        }

        public SaveData Data
        {
            // Builds a new SaveData around this service on every read, so two reads never return
            // the same object.
            get { return new SaveData(this); }
        }

        #endregion
    }
}
