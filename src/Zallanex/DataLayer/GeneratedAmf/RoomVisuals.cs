/*
 * Holds one visual placed in a room and is filled at construction from the associative part of an
 * AMF array. Deserialize copies each key that is present. Missing numbers and flags stay at 0 or
 * false, and missing strings become empty. Script fields are decoded by FancyAmf, and a decoding
 * error is logged instead of thrown. Fluent setters change the placement in place, and
 * InteractionDirection turns the stand direction code into a diagonal vector.
 */
using TalriTec.FancyAmf;
using Interlace.Amf;
using System;
using UnityEngine;


namespace Zallanex.DataLayer.GeneratedAmf
{
	public class RoomVisuals
	{

		public RoomVisuals(AmfArray amf)
		{
			Deserialize( amf );
		}




		/// <summary>
		/// Overwrites both coordinates and returns this for chaining; standX and standY are left
		/// unchanged.
		/// </summary>
		public RoomVisuals SetPosition(int posX, int posY)
		{
			this.posX = posX;
			this.posY = posY;
			return this;
		}


        /// <summary>
        /// Maps standDirection to a diagonal with z = 0: 1 gives (1,1), 2 gives (1,-1), 3 gives
        /// (-1,-1) and 4 gives (-1,1). For example, standDirection 3 returns (-1,-1,0).
        /// </summary>
        public Vector3 InteractionDirection
        {
            get
            {
                // A direction of 0 always gives zero, even if a vector was cached earlier.
                if ( standDirection == 0 ) return Vector3.zero;

                // The zero vector marks the cache as unset. Once a vector is stored, it is kept
                // even if standDirection later changes to another nonzero code. A code outside 1
                // to 4 matches no case, so the result stays zero and is worked out again on each
                // call.
                if ( interactionDirection_ == Vector3.zero )
                {
                    switch ( standDirection )
                    {
                        case 1:
                            interactionDirection_ = new Vector3( 1, 1 );
                            break;
                        case 2:
                            interactionDirection_ = new Vector3( 1, -1 );
                            break;
                        case 3:
                            interactionDirection_ = new Vector3( -1, -1 );
                            break;
                        case 4:
                            interactionDirection_ = new Vector3( -1, 1 );
                            break;
                    }
                }

                return interactionDirection_;
            }
        }
        /// <summary>
        /// Cache for InteractionDirection; it starts as Vector3.zero and is never written by
        /// Deserialize.
        /// </summary>
        private Vector3 interactionDirection_;




		/// <summary>
		/// Takes a float and stores it in the double field rotate, widening it without loss, then
		/// returns this.
		/// </summary>
		public RoomVisuals SetRotate(float rotate)
		{
			this.rotate = rotate;
			return this;
		}




		/// <summary>
		/// Sets both flip flags together and returns this for chaining.
		/// </summary>
		public RoomVisuals SetFlip(bool flipX, bool flipY)
		{
			this.flipX = flipX;
			this.flipY = flipY;
			return this;
		}

		/// <summary>
		/// Combines id and title, so id 12 with title "Lamp" gives "[12] Lamp".
		/// </summary>
		public string DisplayName { get { return string.Format("[{0}] {1}", id, title); } }




		
		public int id;


		public string title;


		public int visualAssetId;


		public int roomId;


		public int surfaceObjectId;


		public int posX;


		public int posY;


		public double rotate;


		public bool flipX;


		public bool flipY;


		/// <summary>
		/// Stays at its default value when the key is missing or decoding fails.
		/// </summary>
		public Optional<JsTreeMethod> impact;


		public bool disabled;


		public bool hidden;


		public Optional<JsTreeMethod> visibilityCondition;


		public string json;


		public string jsonEditor;


		public int standX;


		public int standY;


		/// <summary>
		/// Read by InteractionDirection: 0 means no direction, and 1 to 4 select a diagonal.
		/// </summary>
		public int standDirection;

		
		public Rooms Room;
		
		/// <summary>
		/// The related-object sets start empty and are not filled by Deserialize.
		/// </summary>
		public System.Collections.Generic.HashSet<Farms> FarmsRoomVisual = new System.Collections.Generic.HashSet<Farms> ();
		
		public System.Collections.Generic.HashSet<Works> WorksRoomVisual = new System.Collections.Generic.HashSet<Works> ();
		
		
		/// <summary>
		/// A reference to another RoomVisuals of the same type; RoomVisualsSurfaceObject below has
		/// the same element type.
		/// </summary>
		public RoomVisuals SurfaceObject;
		
		public System.Collections.Generic.HashSet<RoomVisuals> RoomVisualsSurfaceObject = new System.Collections.Generic.HashSet<RoomVisuals> ();
		
		
		public VisualAssets VisualAsset;
				
		
		
		/// <summary>
		/// id is read first so the error logs for impact and visibilityCondition include it;
		/// reading it later would log 0.
		/// </summary>
		void Deserialize(AmfArray amf)
		{
			object value;
			
			
			if ( amf.AssociativeElements.TryGetValue("id", out value))
            {
				id = Convert.ToInt32( value );
            }
			
			// A missing title becomes an empty string rather than null, so DisplayName still has
			// text after the id.
			if ( amf.AssociativeElements.TryGetValue("title", out value))
            {
				title = Convert.ToString( value );
            }
	        else
	        {
	        	title = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("visualAssetId", out value))
            {
				visualAssetId = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("roomId", out value))
            {
				roomId = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("surfaceObjectId", out value))
            {
				surfaceObjectId = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("posX", out value))
            {
				posX = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("posY", out value))
            {
				posY = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("rotate", out value))
            {
				rotate = Convert.ToDouble( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("flipX", out value))
            {
				flipX = Convert.ToBoolean( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("flipY", out value))
            {
				flipY = Convert.ToBoolean( value );
            }
			
			// The value is cast to AmfArray inside the try, so a value of another type throws
			// InvalidCastException, which is logged at ERROR while impact keeps its previous
			// value.
			if ( amf.AssociativeElements.TryGetValue("impact", out value))
            {
				try
				{
					impact = FancyAmf.DeserializeJsTreeMethod( (AmfArray)value );
				}
				catch ( Exception e)
				{
					Logger.AddRecord("[" + id + "] RoomVisuals.impact: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			
			if ( amf.AssociativeElements.TryGetValue("disabled", out value))
            {
				disabled = Convert.ToBoolean( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("hidden", out value))
            {
				hidden = Convert.ToBoolean( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("visibilityCondition", out value))
            {
				try
				{
					visibilityCondition = FancyAmf.DeserializeJsTreeMethod( (AmfArray)value );
				}
				catch ( Exception e)
				{
					Logger.AddRecord("[" + id + "] RoomVisuals.visibilityCondition: " + e.Message, Logger.LoggerLevel.ERROR);
				}
            }
			
			// json and jsonEditor also default to an empty string when absent.
			if ( amf.AssociativeElements.TryGetValue("json", out value))
            {
				json = Convert.ToString( value );
            }
	        else
	        {
	        	json = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("jsonEditor", out value))
            {
				jsonEditor = Convert.ToString( value );
            }
	        else
	        {
	        	jsonEditor = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("standX", out value))
            {
				standX = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("standY", out value))
            {
				standY = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("standDirection", out value))
            {
				// Stored as read; whether the value is in range is checked only when
				// InteractionDirection is read.
				standDirection = Convert.ToInt32( value );
            }
			



		}
	}
}
