/*
 * Keyed cache contract with put, get, remove, contains, prune and clear.
 */
namespace TalriTec.Runtime.Caching
{
  public interface ICache<TKey, TVal>
  {
    void Put(TKey key, TVal val);
    TVal Get(TKey key);
    void Remove(TKey key);
    void Prune();
    void Clear();

    bool ContainsKey(TKey key);
  }
}
