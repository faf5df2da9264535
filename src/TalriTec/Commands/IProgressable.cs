/*
 * Exposes a settable dispatcher of Single values that reports command progress.
 */
using System;

namespace TalriTec.Commands
{
  public interface IProgressable
  {
    EventDispatcher<Single> CommandProgressed {get;set;}
  }
}
