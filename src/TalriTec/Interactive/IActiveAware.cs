/*
 * A settable active flag, plus an event raised when IsActive changes.
 */
using System;

namespace TalriTec.Interactive
{
  public interface IActiveAware
  {
    event EventHandler IsActiveChanged;

    Boolean IsActive
    {
      get;
      set;
    }
  }
}
