/*
 * Event arguments with a settable type that is limited to enum-like value types.
 */
using System;

namespace TalriTec.EventModelUtils
{
  public interface IGlobalEventArgsWithType<EnumType> where EnumType : struct, IComparable, IConvertible, IFormattable
  {
    EnumType type { get; set; }
  }
}
