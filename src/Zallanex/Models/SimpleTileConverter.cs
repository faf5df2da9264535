/*
 * Converts between screen positions, cell coordinates and world positions on a 2:1 isometric grid
 * whose cell size and origin come from the last Update, with 256 by 128 cells until then. Raising
 * cell x moves a position right and to lower y, and raising cell y moves it right and to higher y;
 * world units are cells times CellSize. The converter also clamps positions to the mask's cell
 * range and derives a sorting order from the screen height.
 */
using UnityEngine;
using Zallanex.DataLayer.Amf;

namespace Zallanex.Models
{
    /// <summary>Maps the room's screen space, the flat world plane and the mask's cells onto each other (2:1 isometric diamonds).</summary>
    public class SimpleTileConverter : ICoordinateConverter
    {
        public const int ZOrderBackgroundOffset = -5000;
        public const int ZOrderObjectsOffset = 1000;

        MovementMask mask_;
        float cellScreenWidth_ = 256f;
        float cellScreenHeight_ = 128f;
        Vector3 origin_ = new Vector3(128f, 0f, 0f);
        short zOrderBase_;

        public float CellScreenHeight
        {
            get { return cellScreenHeight_; }
        }

        public float CellScreenWidth
        {
            get { return cellScreenWidth_; }
        }

        // screen position of the centre of cell (0, 0)
        public Vector3 Origin
        {
            get { return origin_; }
        }

        // side of a cell on the flat world plane
        public float CellSize
        {
            // Side of a square whose diagonal is the cell's screen width: a width of 256 gives
            // about 181.
            get { return Mathf.Sqrt(cellScreenWidth_ * cellScreenWidth_ / 2f); }
        }

        public Vector3 WorldCellsToScreen(Vector3 worldCells)
        {
            // Example with the defaults: cell (1, 0) lands at origin plus (128, -64), and cell (1,
            // 1) at origin plus (256, 0).
            return origin_ + new Vector3((worldCells.x + worldCells.y) * cellScreenWidth_ / 2f, (worldCells.y - worldCells.x) * cellScreenHeight_ / 2f, 0f);
        }

        public Vector3 ScreenToWorldCells(Vector3 screenCoord)
        {
            var cells = ScreenToCells_(screenCoord);
            return new Vector3(Mathf.Round(cells.x), Mathf.Round(cells.y), 0f);
        }

        public Vector3 WorldToScreen(Vector3 world)
        {
            return WorldCellsToScreen(world / CellSize);
        }

        public Vector3 ScreenToWorld(Vector3 cortesian)
        {
            return ScreenToCells_(cortesian) * CellSize;
        }

        public Vector3 ClampToWorldCells(Vector3 cortesian)
        {
            var cells = ScreenToCells_(cortesian);
            if (mask_ != null)
            {
                cells.x = Mathf.Clamp(cells.x, 0f, mask_.xMax - 1);
                cells.y = Mathf.Clamp(cells.y, 0f, mask_.yMax - 1);
            }
            return WorldCellsToScreen(cells);
        }

        public int ScreenToZOrder(Vector3 coordinates)
        {
            // (y - x) of the cells: the row the editor gives its sections, ten sorting steps a row
            var row = (coordinates.y - origin_.y) / (cellScreenHeight_ / 2f);
            // Higher positions sort lower: a point one half-cell above the origin (y + 64 by
            // default) gives 1000 + base - 10.
            return ZOrderObjectsOffset + zOrderBase_ - Mathf.RoundToInt(row * 10f);
        }

        public void Update(MovementMask mask, Vector3 roomSize, float maskScale, short zOrderBase)
        {
            mask_ = mask;
            zOrderBase_ = zOrderBase;
            // Without a usable mask, the previous cell size and origin are kept, though the mask
            // and base are still replaced.
            if (mask == null || mask.xMax <= 0 || mask.yMax <= 0)
            {
                return;
            }
            cellScreenWidth_ = mask.width * maskScale / mask.xMax;
            cellScreenHeight_ = mask.height * maskScale / mask.yMax;
            origin_ = new Vector3(mask.x * maskScale + cellScreenWidth_ / 2f, -mask.y * maskScale, 0f);
        }

        Vector3 ScreenToCells_(Vector3 screen)
        {
            var sum = (screen.x - origin_.x) / (cellScreenWidth_ / 2f);
            var diff = (screen.y - origin_.y) / (cellScreenHeight_ / 2f);
            // Inverse of WorldCellsToScreen: sum is x + y and diff is y - x in half-cells, so x =
            // (sum - diff) / 2 and y = (sum + diff) / 2.
            return new Vector3((sum - diff) / 2f, (sum + diff) / 2f, 0f);
        }
    }
}
