using System.Collections.Generic;
using UnityEngine;

namespace TalriTec.Managers
{
  /// <summary>Pools of copies of a prefab: Spawn takes a copy from its prefab's pool, Recycle puts it back.</summary>
  public static class ObjectPoolManagerExtensions
  {
    static readonly Dictionary<Component, List<Component>> pooled_ = new Dictionary<Component, List<Component>>();
    static readonly Dictionary<Component, Component> spawned_ = new Dictionary<Component, Component>();

    public static void CreatePool<T>(this T prefab) where T : Component
    {
      if (prefab != null && !pooled_.ContainsKey(prefab))
      {
        pooled_[prefab] = new List<Component>();
      }
    }

    public static T Spawn<T>(this T prefab) where T : Component
    {
      List<Component> pool;
      // Without CreatePool the copy is neither pooled nor tracked, so Recycle destroys it instead
      // of keeping it.
      if (!pooled_.TryGetValue(prefab, out pool))
      {
        return (T)Object.Instantiate(prefab);
      }
      T obj = null;
      // Copies are taken from the end, so the most recently recycled copy is reused first.
      while (obj == null && pool.Count > 0)
      {
        // pooled copies destroyed along with their last parent are skipped
        obj = (T)pool[pool.Count - 1];
        pool.RemoveAt(pool.Count - 1);
      }
      if (obj == null)
      {
        obj = (T)Object.Instantiate(prefab);
      }
      obj.gameObject.SetActive(true);
      // Records the source prefab, so Recycle knows which pool to return the copy to.
      spawned_[obj] = prefab;
      return obj;
    }

    public static void Recycle<T>(this T obj) where T : Component
    {
      Component prefab;
      if (obj == null)
      {
        return;
      }
      if (!spawned_.TryGetValue(obj, out prefab))
      {
        // not taken from a pool: nothing to return it to
        Object.Destroy(obj.gameObject);
        return;
      }
      spawned_.Remove(obj);
      var poolable = obj as IPoolable;
      if (poolable != null)
      {
        poolable.OnReturnToPool();
      }
      // Detached so the pooled copy is not destroyed along with its former parent.
      obj.transform.parent = null;
      obj.gameObject.SetActive(false);
      // The pool exists, because spawned_ only gets entries for prefabs that have a pool.
      pooled_[prefab].Add(obj);
    }
  }
}
