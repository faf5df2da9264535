/*
 * Runs Unity WWW downloads one at a time from a locked queue. Download and DownloadBundle only
 * enqueue entries; the ProcessQueue_ coroutine, started in OnStart, checks the queue once per
 * fixed update and starts the next entry only while Current is null. Each download coroutine
 * clears Current when its request finishes and posts the callback through Dispatcher.Current. A
 * failed bundle with no assetBundle goes back onto the end of the queue. The queue exists only
 * after OnAwake, so enqueuing earlier hits a null lock target.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;
using TalriTec.Mvvm;
using TalriTec.Threading;

#endregion

namespace Zallanex.Services
{
    public class DownloadService : ViewModelBase
    {
        #region singleton management

        private static DownloadService instance_;

        /// <summary>
        /// Finds the component on the "_GlobalEnv" object on first use and caches it; while the
        /// lookup yields null, it is retried on every access.
        /// </summary>
        public static DownloadService Instance
        {
            get
            {
                if( instance_ == null)
                {
                    instance_ = GameObject.Find("_GlobalEnv").GetComponent<DownloadService>();
                }
                return instance_;
            }
        }

        #endregion

        #region private

        /// <summary>
        /// Only one of dataAction or bundleAction is set; a non-null bundleAction selects the
        /// bundle path, and version is used only there.
        /// </summary>
        private class QueueEntry
        {
            public Uri uri;
            public Action<bool, byte[]> dataAction;
            public Action<bool, WWW> bundleAction;
            public int version;
        }

        private Queue<QueueEntry> downloadQueue_ = null;
        private QueueEntry current_;

        protected override void OnAwake()
        {
            downloadQueue_ = new Queue<QueueEntry>();
        }

        void OnApplicationQuit()
        {
            OnDestroy();
        }

        /// <summary>
        /// Clearing Working ends the ProcessQueue_ loop at its next check, but downloads already
        /// started still run to completion.
        /// </summary>
        protected override void OnDestruction()
        {
            Working = false;
        }

        public bool Working { get; set; }

        private QueueEntry Current
        {
            get { return current_; }
            set { current_ = value; }
        }

        /// <summary>
        /// Current acts as a one-slot busy flag, so at most one entry started here is in flight at
        /// any time.
        /// </summary>
        IEnumerator ProcessQueue_()
        {
            while (Working)
            {
                yield return new WaitForFixedUpdate();

                lock (downloadQueue_)
                {

                    if (Current == null && downloadQueue_.Count > 0)
                    {
                        Current = downloadQueue_.Dequeue();
                        if (Current.bundleAction != null)
                            StartCoroutine(DownloadBundle_(Current.uri, Current.bundleAction, Current.version));
                        else
                            StartCoroutine(DownloadFile_(Current.uri, Current.dataAction));
                    }
                }
            }


        }

        #endregion

        protected override void OnStart()
        {
            // Working has to be true before the coroutine starts, or its loop exits at once.
            Working = true;

            StartCoroutine(ProcessQueue_());   
        }

        public void Download(Uri uri, Action<bool, byte[]> callback)
        {
            QueueEntry entry = new QueueEntry();
            entry.uri = uri;
            entry.dataAction = callback;
            lock (downloadQueue_)
            {
                downloadQueue_.Enqueue(entry);
            }
        }

        public void DownloadBundle(Uri Uri, Action<bool, WWW> callback, int version)
        {
            QueueEntry entry = new QueueEntry();
            entry.uri = Uri;
            entry.bundleAction = callback;
            entry.version = version;
            lock (downloadQueue_)
            {
                downloadQueue_.Enqueue(entry);
            }
        }

        #region IEnumerators

        private IEnumerator DownloadBundle_(Uri uri, Action<bool, WWW> callback, int version)
        {
            // version is passed to LoadFromCacheOrDownload, so the same URI with another version
            // number counts as a different cached bundle.
            WWW www = WWW.LoadFromCacheOrDownload(uri.AbsoluteUri, version);

            yield return www;

            // Current is cleared before the callback runs, so the next entry can start on the next
            // fixed update while the callback is still pending.
            Current = null;

            if (www.error == null)
            {
                Dispatcher.Current.PostTask(() => callback(true, www));
            }
            else
            {
                // With an error and no assetBundle, the same URI and version are enqueued again
                // behind the other entries; only an error with an assetBundle reports failure with
                // (false, null).
                if (www.assetBundle == null)
                {
                    if (www.error != null)
                        Debug.LogError(String.Format("Unabled to download asset {0}, error: {1}", uri.AbsoluteUri,
                                                     www.error));
                    DownloadBundle(uri, callback, version);
                }
                else
                {
                    Debug.LogError(
                        String.Format("Unabled to download asset {0}, error: {1}", uri.AbsoluteUri, www.error));
                    Dispatcher.Current.PostTask(() => callback(false, null));
                }
            }
        }

        private IEnumerator DownloadFile_(Uri uri, Action<bool, byte[]> callback)
        {
            WWW www = new WWW(uri.AbsoluteUri);
            yield return www;
            // Assigns the backing field of Current, which has the same effect as clearing Current.
            current_ = null;
            if (www.error == null)
            {
                Dispatcher.Current.PostTask(() => callback(true, www.bytes));
            }
            else
            {
                Debug.LogError(String.Format("Unabled to download {0}, error: {1}", uri.AbsoluteUri, www.error));
                Dispatcher.Current.PostTask(() => callback(false, null));
            }
        }

        #endregion
    }
}
