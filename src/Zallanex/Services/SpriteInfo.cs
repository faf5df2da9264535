/*
 * A plain value struct that pairs a sprite with its width and height.
 */
using UnityEngine;

namespace Zallanex.Services
{
  public struct SpriteInfo
  {
    public Sprite sprite;
    public float width;
    public float height;
  }
}
