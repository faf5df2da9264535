/*
 * Looks up sprites by string code from a supplied dictionary. GetSprite also takes an optional
 * nullable flag named tryGedSD.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zallanex.Infrastructure
{
  public interface ISpriteManager
  {
    void SetSpritesIndex(Dictionary<String, Sprite> sprites);
    Sprite this[String code] { get; }
    Sprite GetSprite(String code, Boolean? tryGedSD = null);
  }
}
