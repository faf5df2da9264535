using TalriTec.FancyAmf;
using Interlace.Amf;
using Zallanex.DataLayer.Amf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using UnityEngine;

namespace Zallanex.Models
{
    /// <summary>
    /// Converts among world cells, world space and screen space. Update is asynchronous, so
    /// conversions made right after it may still use the prior state.
    /// </summary>
    public interface ICoordinateConverter
    {
        Vector3 WorldCellsToScreen(Vector3 worldCells);

        Vector3 ScreenToWorldCells(Vector3 screenCoord);

        Vector3 WorldToScreen(Vector3 world);

        Vector3 ScreenToWorld(Vector3 cortesian);

        /// <summary>
        /// Returns the clamped Vector3; the input is a struct passed by value and is not modified.
        /// </summary>
        Vector3 ClampToWorldCells(Vector3 cortesian);
        
        /// <summary>
        /// Cell size in screen units, given separately for height and width.
        /// </summary>
        float CellScreenHeight { get; }
        
        float CellScreenWidth { get; }
        
        Vector3 Origin{ get; }

        float CellSize { get; }

        /// <summary>
        /// Returns Z-Order in Screen space.
        /// </summary>
        /// <param name="coordinates"></param>
        /// <returns></returns>
        int ScreenToZOrder(Vector3 coordinates);

        /// <summary> Trigger an update. This is asyncronous.</summary>
        /// <param name="mask">Location dimension array.</param>
        /// <param name="roomSize">Description.</param>
        /// <param name="maskScale">Most possibly to be used as "IsometricLocInfo.CellSizeScreen"</param>
        /// <param name="zOrderBase">Zero point of the grid. If lower than zero, will not work properly.</param>
        void Update(MovementMask mask, Vector3 roomSize, float maskScale, short zOrderBase);
    }
}
