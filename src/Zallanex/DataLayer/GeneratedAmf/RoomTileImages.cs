/*
 * Creates a tile image record from an AMF associative array; Deserialize reads id, title and
 * image, replacing a missing title or image with an empty string.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class RoomTileImages
	{
		public int id;
		public System.String title;
		public System.String image;
		/// <summary>
		/// Starts empty and Deserialize never adds to it, so it holds tiles only if other code
		/// inserts them.
		/// </summary>
		public HashSet< RoomTiles > RoomTilesTile = new HashSet< RoomTiles >();
		
		public RoomTileImages( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// id 4 with title "floor" yields "[4] floor".
    /// </summary>
    public string DisplayName
    {
      get
      {
        return string.Format("[{0}] {1}", (object) this.id, (object) this.title);
      }
    }

		private void Deserialize( AmfArray amf )
		{
			#pragma warning disable 168
			System.Object value;
			
			if ( amf.AssociativeElements.TryGetValue( "id", out value ) )
			{
				this.id = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "title", out value ) )
			{
				this.title = System.Convert.ToString( value );
			}
			else
			{
				this.title = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "image", out value ) )
			{
				this.image = System.Convert.ToString( value );
			}
			else
			{
				this.image = string.Empty;
			}
		}
	}
}
