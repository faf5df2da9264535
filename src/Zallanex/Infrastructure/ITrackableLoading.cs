/*
 * Loading lifecycle events: begin with arguments, progress updates, and a plain loaded notice.
 */
using System;

namespace Zallanex.Infrastructure
{
  public interface ITrackableLoading
  {
    event EventHandler<BeginLoadingEventArgs> BeginLoading;

    event EventHandler Loaded;

    event EventHandler<ProgressUpdatedEventArgs> LoadingProgress;
  }
}
