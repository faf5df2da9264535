/*
 * Reports whether content or client updates are available or required and exposes the client
 * settings. It also offers a settable callback that takes a ContextConfig and returns a bool, and
 * raises ContentReadyEvent. It is disposable.
 */
using System;
using Zallanex.DataLayer.GeneratedAmf;
using TalriTec.FancyAmf;

namespace TalriTec.Infrastructure
{
  public interface IUpdateManager : IDisposable
  {
    event Action ContentReadyEvent;

    bool ContentUpdateAvailable { get; }

    ClientSettings ClientSettings { get; }

    bool ClientUpdateAvailable { get; }

    bool ClientUpdateRequired { get; }

    Func<ContextConfig, bool> UpdateRemoteConfig { get; set; }

    void UpdateContent();

    void UpdateContent(bool ignoreClientSettings);
  }
}
