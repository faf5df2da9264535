/*
 * Dispatches actions to the main thread, to a background task, or as a posted task with an
 * optional TimeSpan delay. It also has Update and is disposable.
 */
using System;
using UnityEngine;

namespace TalriTec.Threading
{
  /// <summary>
  /// Defines basic action dispatcher.
  /// </summary>
  public interface IDispatcher : IDisposable
  {
    void InvokeOnMainThread(Action action);

    void PostBackgroundTask(Action action);

    void PostTask(Action action);

    void PostTask(Action action, TimeSpan delay);

    void Update();
  }
}
