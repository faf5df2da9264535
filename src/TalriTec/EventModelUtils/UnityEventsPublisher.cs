using TalriTec.BasicEvents;
using TalriTec.EventModel;
using UnityEngine;

namespace TalriTec.EventModelUtils
{
    /// <summary>
    /// Publishes Unity's own messages as the framework's global events: a loaded level as UnitySceneChangeEvent,
    /// a pause or a change of focus and the quit as UnityApplictionEvent. Sits on the scene's never destroyed object.
    /// </summary>
    public class UnityEventsPublisher : MonoBehaviour
    {
        /// <summary>
        /// Fires for every loaded level, whatever its index.
        /// </summary>
        private void OnLevelWasLoaded(int level)
        {
            GlobalEvents.GetEvent<UnitySceneChangeEvent>().Publish();
        }

        private void OnApplicationPause(bool paused)
        {
            Publish_(UnityApplictionEventType.ApplicationFocus);
        }

        private void OnApplicationFocus(bool focused)
        {
            Publish_(UnityApplictionEventType.ApplicationFocus);
        }

        private void OnApplicationQuit()
        {
            Publish_(UnityApplictionEventType.ApplicationQuit);
        }

        /// <summary>
        /// All Unity messages are published on the main thread that Unity calls them on.
        /// </summary>
        private static void Publish_(UnityApplictionEventType type)
        {
            GlobalEvents.GetEvent<UnityApplictionEvent>().Publish(new UnityApplictionEventArgs { type = type });
        }
    }
}
