/*
 * Looks up prefab GameObjects by path and returns a disposable asset handle.
 */
using TalriTec.Infrastructure;
using UnityEngine;

public interface IPrefabManager
{
  IAssetHandle<GameObject> Get(string path);
}
