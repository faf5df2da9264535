/*
 * A single parameterless Load method for objects that load on demand.
 */
using UnityEngine;

namespace TalriTec.Infrastructure
{
  public interface ILoadable
  {
    void Load();
  }
}
