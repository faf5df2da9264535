/*
 * Builds one visual-asset record from an AMF associative array. It holds the image and tiles
 * strings plus two pairs of int coordinates. Missing strings become String.Empty and missing
 * coordinates stay 0. Convert throws on a bad value, and that error escapes the constructor. The
 * RoomVisualsVisualAsset set starts empty and is never filled here.
 */
using Interlace.Amf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using TalriTec.Extensions;
using TalriTec.Utils;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class VisualAssets
    {
        public int id;
        public string title;
        public string image;
        public int baseMiddleX;
        public int baseMiddleY;
        public string tiles;
        public int baseWorkX;
        public int baseWorkY;

        // Navigation Properties
        public HashSet<RoomVisuals> RoomVisualsVisualAsset = new HashSet<RoomVisuals>();
                
        public VisualAssets (Interlace.Amf.AmfArray amf)
        {
            Deserialize(amf);
        }

        /// <summary>
        /// Gives "[id] title", for example "[12] Sofa".
        /// </summary>
        public string DisplayName 
        { get { return string.Format("[{0}] {1}", id, title); } }

        private void Deserialize(AmfArray amf)
        {
            object val;
            object dVal;

            if(amf.AssociativeElements.TryGetValue("id", out val))
            {
                dVal = Convert.ToInt32(val);
                id = (int)dVal;
            }

            if (amf.AssociativeElements.TryGetValue("title", out val))
            {
                dVal = Convert.ToString(val);
                title = (string)dVal;
            }
            else
                title = String.Empty;

            if (amf.AssociativeElements.TryGetValue("image", out val))
            {
                dVal = Convert.ToString(val);
                image = (string)dVal;
            }
            else
                image = String.Empty;

            // An absent key leaves 0, so a missing coordinate and a real 0 cannot be told apart
            // after loading. The same holds for baseMiddleY, baseWorkX and baseWorkY.
            if(amf.AssociativeElements.TryGetValue("baseMiddleX", out val))
            {
                dVal = Convert.ToInt32(val);
                baseMiddleX = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("baseMiddleY", out val))
            {
                dVal = Convert.ToInt32(val);
                baseMiddleY = (int)dVal;
            }

            // Stored exactly as received; this class does not split or parse the string.
            if (amf.AssociativeElements.TryGetValue("tiles", out val))
            {
                dVal = Convert.ToString(val);
                tiles = (string)dVal;
            }
            else
                tiles = String.Empty;

            if(amf.AssociativeElements.TryGetValue("baseWorkX", out val))
            {
                dVal = Convert.ToInt32(val);
                baseWorkX = (int)dVal;
            }

            if(amf.AssociativeElements.TryGetValue("baseWorkY", out val))
            {
                dVal = Convert.ToInt32(val);
                baseWorkY = (int)dVal;
            }
        }  
    }
}
