/*
 * Keeps the camera position as three separate floats and exposes them as one Vector3 property.
 */
using System;
using UnityEngine;
using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
    /// <summary>
    /// Contains information about current MapSceneState.
    /// </summary>
    [AmfObject]
    [Serializable]
    public class MapData
    {
        float cameraPosX;
        float cameraPosY;
        float cameraPosZ;
        AmfArray amfArray = new AmfArray();

        public MapData()
        {
            CameraPosition = Vector3.zero;
        }

        /// <summary>
        /// Each get builds a new Vector3 copy, so changing a component of the returned value does
        /// not change the stored floats. Assign a whole vector to update the position.
        /// </summary>
        public Vector3 CameraPosition
        {
            get { return new Vector3(cameraPosX, cameraPosY, cameraPosZ); }
            set 
            { 
                cameraPosX = value.x;
                cameraPosY = value.y;
                cameraPosZ = value.z;
            }
        }
    }
}
