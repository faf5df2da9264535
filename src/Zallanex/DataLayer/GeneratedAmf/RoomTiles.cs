/*
 * Holds one tile placed in a room and is filled at construction from the associative part of an
 * AMF array. Deserialize copies each key that is present into its field, and a missing key leaves
 * the field at 0 or false. The Room and Tile references are not filled by Deserialize.
 */
using TalriTec.FancyAmf;
using Interlace.Amf;
using System;


namespace Zallanex.DataLayer.GeneratedAmf
{



	public class RoomTiles
	{

		public RoomTiles(AmfArray amf)
		{
			Deserialize( amf );
		}




		/// <summary>
		/// Overwrites both coordinates in place and returns the same instance, so calls can be
		/// chained.
		/// </summary>
		public RoomTiles SetPosition(int posX, int posY)
		{
			this.posX = posX;
			this.posY = posY;
			return this;
		}


		/// <summary>
		/// Shows only the id in brackets, so id 7 gives "[7]".
		/// </summary>
		public string DisplayName { get { return string.Format("[{0}]", id ); } }




		
		public int id;


		public int roomId;


		public int tileId;


		public int posX;


		public int posY;


		public bool flipX;


		public bool flipY;

		
		public Rooms Room;
				
		public RoomTileImages Tile;
		
		
		
		void Deserialize(AmfArray amf)
		{
			object value;
			
			
			if ( amf.AssociativeElements.TryGetValue("id", out value))
            {
				// Convert.ToInt32 rounds a double to the nearest integer, with ties going to even,
				// so 2.5 becomes 2; a non-numeric string throws.
				id = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("roomId", out value))
            {
				roomId = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("tileId", out value))
            {
				tileId = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("posX", out value))
            {
				posX = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("posY", out value))
            {
				posY = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("flipX", out value))
            {
				// Convert.ToBoolean accepts a bool, a number, where nonzero is true, or the
				// strings "True"/"False".
				flipX = Convert.ToBoolean( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("flipY", out value))
            {
				flipY = Convert.ToBoolean( value );
            }
			



		}
	}
}
