/*
 * Immutable pair of a resource type and an amount, set once by the constructor.
 */
using System;
using UnityEngine;

namespace Zallanex.Models
{
  public class ResDrop
  {
    public ResDrop(ResType type, int amount)
    {
      Type = type;
      Amount = amount;
    }

    public ResType Type { get; private set; }
    public int Amount { get; private set; }
  }
}
