/*
 * Declares an AMF-marked room record with an integer id and a set of visual editors keyed by
 * roomId.
 */
using System.Collections.Generic;
using TalriTec.FancyAmf;
using Interlace.Amf;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.DataLayer.Amf
{
    [AmfObject]
    public class RoomEditor
    {
        public int id;

        public RoomEditor()
        {
        }

        [ForeignKey("roomId")]
        public HashSet<RoomVisualEditor> Visuals { get; set; }
    }
}
