namespace TalriTec.Managers
{
  /// <summary>
  /// Implementers must keep the object reusable after OnReturnToPool.
  /// </summary>
  public interface IPoolable
  {
    /// <summary>Put this object back to it's place in pool. doesn't destroy it.</summary>
    void OnReturnToPool();
  }
}
