/*
 * Looks up animator controllers by path and returns a disposable asset handle.
 */
using TalriTec.Infrastructure;
using UnityEngine;

public interface IAnimationManager
{
  IAssetHandle<RuntimeAnimatorController> Get(string path);
}
