/*
 * Builds Unity objects from raw bytes and a file path, chosen by a generic or a Type argument.
 */
using System;

namespace Zallanex.Infrastructure
{
  public interface IAssetParser
  {
    T Parse<T>(Byte[] data, String filePath) where T : UnityEngine.Object;

    UnityEngine.Object Parse(Type type, Byte[] data, String filePath);
  }
}
