/*
 * Holds one room's data and is filled at construction from the associative part of an AMF array.
 * Deserialize copies each key that is present into its field. Missing numbers stay at 0, and
 * missing strings become empty strings. The four script fields are decoded by FancyAmf, and any
 * decoding error is logged with the room id instead of thrown, so one bad script does not stop the
 * rest of the room from loading. The related-object fields and sets are not filled here.
 */
using TalriTec.FancyAmf;
using Interlace.Amf;
using System;

using UnityEngine;


namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Rooms
	{


		/// <summary>
		/// Built from the two start fields on each read rather than stored. AmfNotMapped marks it
		/// as left out of AMF mapping.
		/// </summary>
		[AmfNotMapped]
        public Vector2 PlayerStartPosition
        {
            // The ints are widened to float, so playerStartX 3 and playerStartY 5 give (3, 5).
            get { return new Vector2( playerStartX, playerStartY ); }
        }


		public Rooms(AmfArray amf)
		{
			Deserialize( amf );
		}




		/// <summary>
		/// Changes the start point in place and returns this for chaining; PlayerStartPosition
		/// reflects the change at once.
		/// </summary>
		public Rooms SetPlayerStart(int startX, int startY)
		{
			playerStartX = startX;
			playerStartY = startY;
			return this;
		}

		/// <summary>
		/// Shows id and title, so id 4 with title "Hall" gives "[4] Hall".
		/// </summary>
		public string DisplayName { get { return string.Format("[{0}] {1}", id, title); } }




		
		public int id;


		public int locationId;


		public string title;


		public string description;


		public int width;


		public int height;


		public string mask;


		public string roomIcon;


		public double posX;


		public double posY;


		public double posZ;


		public int pixelsPerMeter;


		/// <summary>
		/// impact, availabilityCondition, onEnter and onExit keep their default value if their key
		/// is missing or decoding throws.
		/// </summary>
		public Optional<JsTreeMethod> impact;


		public int zorder;


		public int playerStartX;


		public int playerStartY;


		public Optional<JsTreeMethod> availabilityCondition;


		public Optional<JsTreeMethod> onEnter;


		public Optional<JsTreeMethod> onExit;


		public string roomMusic;


		public string roomEnterSound;


		public string preview;


		public int platformMask;


		public string roomBundle;


		public string roomIconBundle;


		public string json;


		public string bundleName;


		public string iconBundleName;

		
		
		
		public Locations Location;
		
		/// <summary>
		/// These sets start empty and are never filled by Deserialize.
		/// </summary>
		public System.Collections.Generic.HashSet<Actors> ActorsActorRoom = new System.Collections.Generic.HashSet<Actors> ();
		
		public System.Collections.Generic.HashSet<Npcs> NpcsRoom = new System.Collections.Generic.HashSet<Npcs> ();
		
		public System.Collections.Generic.HashSet<RoomTiles> RoomTilesRoom = new System.Collections.Generic.HashSet<RoomTiles> ();
		
		public System.Collections.Generic.HashSet<RoomVisuals> RoomVisualsRoom = new System.Collections.Generic.HashSet<RoomVisuals> ();
		
		
		/// <summary>
		/// RoomEnterSound and RoomMusic are object references next to the string fields
		/// roomEnterSound and roomMusic; only the strings are read from AMF.
		/// </summary>
		public Sounds RoomEnterSound;
				
		
		public Sounds RoomMusic;
				
		
		
		/// <summary>
		/// id is read first because every error log for a script field starts with "[" + id + "]";
		/// reading id later would log 0 there.
		/// </summary>
		void Deserialize(AmfArray amf)
		{
			object value;
			
			
			if ( amf.AssociativeElements.TryGetValue("id", out value))
            {
				id = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("locationId", out value))
            {
				locationId = Convert.ToInt32( value );
            }
			
			// Every string field follows this pattern: a missing key gives string.Empty, never
			// null.
			if ( amf.AssociativeElements.TryGetValue("title", out value))
            {
				title = Convert.ToString( value );
            }
	        else
	        {
	        	title = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("description", out value))
            {
				description = Convert.ToString( value );
            }
	        else
	        {
	        	description = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("width", out value))
            {
				width = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("height", out value))
            {
				height = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("mask", out value))
            {
				mask = Convert.ToString( value );
            }
	        else
	        {
	        	mask = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("roomIcon", out value))
            {
				roomIcon = Convert.ToString( value );
            }
	        else
	        {
	        	roomIcon = string.Empty;
	        }
			
			// The double fields posX, posY and posZ stay at 0.0 when their key is absent.
			if ( amf.AssociativeElements.TryGetValue("posX", out value))
            {
				posX = Convert.ToDouble( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("posY", out value))
            {
				posY = Convert.ToDouble( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("posZ", out value))
            {
				posZ = Convert.ToDouble( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("pixelsPerMeter", out value))
            {
				pixelsPerMeter = Convert.ToInt32( value );
            }
			
			// The cast to AmfArray is inside the try, so a wrongly typed value is caught, logged
			// at ERROR with the field name, and skipped.
			if ( amf.AssociativeElements.TryGetValue("impact", out value))
            {
				try
				{
					impact = FancyAmf.DeserializeJsTreeMethod( (AmfArray)value );
				}
				catch ( Exception e)
				{
					Logger.AddRecord("[" + id + "] Rooms.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			
			if ( amf.AssociativeElements.TryGetValue("zorder", out value))
            {
				zorder = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("playerStartX", out value))
            {
				playerStartX = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("playerStartY", out value))
            {
				playerStartY = Convert.ToInt32( value );
            }
			
			// Fails the same way as impact: on an error it logs and keeps the old value.
			if ( amf.AssociativeElements.TryGetValue("availabilityCondition", out value))
            {
				try
				{
					availabilityCondition = FancyAmf.DeserializeJsTreeMethod( (AmfArray)value );
				}
				catch ( Exception e)
				{
					Logger.AddRecord("[" + id + "] Rooms.availabilityCondition: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			
			if ( amf.AssociativeElements.TryGetValue("onEnter", out value))
            {
				try
				{
					onEnter = FancyAmf.DeserializeJsTreeMethod( (AmfArray)value );
				}
				catch ( Exception e)
				{
					Logger.AddRecord("[" + id + "] Rooms.onEnter: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			
			if ( amf.AssociativeElements.TryGetValue("onExit", out value))
            {
				try
				{
					onExit = FancyAmf.DeserializeJsTreeMethod( (AmfArray)value );
				}
				catch ( Exception e)
				{
					Logger.AddRecord("[" + id + "] Rooms.onExit: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			
			// roomMusic and roomEnterSound are kept only as strings here; the Sounds references
			// are not resolved.
			if ( amf.AssociativeElements.TryGetValue("roomMusic", out value))
            {
				roomMusic = Convert.ToString( value );
            }
	        else
	        {
	        	roomMusic = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("roomEnterSound", out value))
            {
				roomEnterSound = Convert.ToString( value );
            }
	        else
	        {
	        	roomEnterSound = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("preview", out value))
            {
				preview = Convert.ToString( value );
            }
	        else
	        {
	        	preview = string.Empty;
	        }
			
			// Read as an int with no check of its bits.
			if ( amf.AssociativeElements.TryGetValue("platformMask", out value))
            {
				platformMask = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("roomBundle", out value))
            {
				roomBundle = Convert.ToString( value );
            }
	        else
	        {
	        	roomBundle = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("roomIconBundle", out value))
            {
				roomIconBundle = Convert.ToString( value );
            }
	        else
	        {
	        	roomIconBundle = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("json", out value))
            {
				json = Convert.ToString( value );
            }
	        else
	        {
	        	json = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("bundleName", out value))
            {
				bundleName = Convert.ToString( value );
            }
	        else
	        {
	        	bundleName = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("iconBundleName", out value))
            {
				iconBundleName = Convert.ToString( value );
            }
	        else
	        {
	        	iconBundleName = string.Empty;
	        }
			



		}
	}
}
