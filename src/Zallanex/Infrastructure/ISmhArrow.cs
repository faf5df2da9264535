/*
 * The guide arrow points at a GameObject, with an optional message and offset plus GuideInfo, and
 * can be hidden. Because SmhFlags is marked as flags with values 1 and 2, the bits combine, so 3
 * means BLOCK_UI together with WITH_SHADOW.
 */
using UnityEngine;
using System;

namespace Zallanex.Infrastructure
{
  [Flags]
  public enum SmhFlags
  {
    BLOCK_UI = 1,
    WITH_SHADOW = 2
  }

  public interface ISmhArrow
  {
    void PointTo(GameObject control, String message, GuideInfo guideInfo);

    void PointTo(GameObject control, GuideInfo guideInfo);

    void PointTo(GameObject control, String message, Vector3 offset, GuideInfo guideInfo);

    void PointTo(GameObject control, Vector3 offset, GuideInfo guideInfo);

    void Hide();
  }
}
