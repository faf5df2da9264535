using TalriTec.JsTree;
using Interlace.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using UnityEngine;

namespace Zallanex.Models
{
  /// <summary>The state of playable character (worker)..</summary>
  public enum CharacterState
  {
    /// <summary>Is currently traveling the room.</summary>
    Moving = 0,
    /// <summary>Is standing or ready to play an animation.</summary>
    Idle = 1,
    /// <summary>Is working on this frame.</summary>
    Working = 2
  }
}

namespace Zallanex.Infrastructure
{
  /// <summary>
  /// Worker character contract: activation and deactivation only, with no arguments or state
  /// exposed.
  /// </summary>
  public interface ICharacter
  {
    void Activate();

    void Deactivate();
  }
}
