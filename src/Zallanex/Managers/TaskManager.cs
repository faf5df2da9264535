/*
 * Runs coroutines on a single persistent GameObject, starting each one through a Dispatcher whose
 * Update is driven by the global MainUpdate event.
 */
using System;
using System.Collections;
using TalriTec;
using TalriTec.EventModel;
using TalriTec.Threading;
using UnityEngine;

namespace Zallanex.Managers
{
    public class TaskManager : MonoBehaviour
    {
        private Dispatcher mainThread = new Dispatcher();

        private static TaskManager _shared;

        public static TaskManager Shared
        {
            get
            {
                if (_shared == null)
                {
                    GameObject go = new GameObject("TaskManager");
                    _shared = go.AddComponent<TaskManager>();
                    // _shared is already assigned, so the Shared call here returns it instead of
                    // creating a second object.
                    DontDestroyOnLoad(Shared);
                }
                return _shared;
            }
        }

        void Awake()
        {
            // Posted tasks wait in the dispatcher until the next MainUpdate event runs its Update.
            TalriTec.EventModelUtils.OneSceneOnlyEvent<TalriTec.EventModelUtils.MainUpdate>.GlobalSubscribe( mainThread.Update );
        }

        public void PostTask(IEnumerator task)
        {
            mainThread.PostTask(() => StartCoroutine(task));
        }

        public void PostTask(IEnumerator task, Action callback)
        {
            mainThread.PostTask(() => StartCoroutine(CallTask(task, callback)));
        }
        
        private IEnumerator CallTask(IEnumerator task, Action callback)
        {
            // Waits for the whole task coroutine to finish before invoking the callback.
            yield return StartCoroutine(task);
            if (callback != null) {
                callback();
            }
        }
    }
}
