/*
 * Computes Rects by plain arithmetic on position and size; only AlignRect reads the screen.
 */
using UnityEngine;

namespace TalriTec.Utils
{
    /// <summary>
    /// Screen rectangles for immediate-mode GUI.
    /// </summary>
    public static class GUIHelpers
    {
        public enum Alignment
        {
            TOPLEFT,
            TOPRIGHT
        }

        public static Rect AlignRect(float width, float height, Alignment alignment, float offsetX = 0f, float offsetY = 0f)
        {
            // TOPRIGHT measures the offset from the right edge: on a 1920-wide screen, a 200-wide
            // rect with offset 10 starts at x 1710.
            var x = alignment == Alignment.TOPRIGHT ? Screen.width - width - offsetX : offsetX;
            return new Rect(x, offsetY, width, height);
        }

        public static Rect Grow(Rect rect, float dx, float dy)
        {
            // Grows by dx and dy on each side: (10, 10, 100, 50) grown by 5, 5 becomes (5, 5, 110,
            // 60).
            return new Rect(rect.x - dx, rect.y - dy, rect.width + dx * 2f, rect.height + dy * 2f);
        }

        public static Rect Move(Rect rect, Vector2 offset)
        {
            return new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
        }
    }
}
