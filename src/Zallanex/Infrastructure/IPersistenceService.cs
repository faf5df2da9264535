/*
 * Holds save data and can mark it dirty, flush it, save it to a path, or start a new game. It
 * signals save completion through a ManualResetEvent.
 */
using Zallanex.DataLayer.Persistence;
using System;
using System.Threading;

namespace Zallanex.Infrastructure
{
  public interface IPersistenceService
  {
    ManualResetEvent SaveCompleteEvent { get; }

    SaveData Data { get; }

    void SaveTo(String path);

    void Flush();

    void NewGame();

    void Dirty();

    void Update();
  }
}
