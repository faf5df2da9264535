/*
 * Takes an asset as an untyped object and reports a Type through GetType.
 */
namespace Zallanex.Managers
{
  using System;

  using TalriTec.Infrastructure;

  using UnityEngine;

  public interface IModifiebleAssetHandle
  {
    void SetAsset(object asset);

    Type GetType();
  }
}
