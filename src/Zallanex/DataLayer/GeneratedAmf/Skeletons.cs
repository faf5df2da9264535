/*
 * Turns an AMF associative array into a skeleton record: Deserialize reads id, title,
 * skeletonDataJson and skeletonTypeId, replacing missing text with empty strings. The SkeletonType
 * reference and the four sets of related records are declared or created here but never filled by
 * this class.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Skeletons
	{
		public int id;
		public System.String title;
		/// <summary>
		/// Stored as the raw string received; nothing here parses or validates it, so malformed
		/// content passes through unchanged.
		/// </summary>
		public System.String skeletonDataJson;
		public System.Int32 skeletonTypeId;
		public SkeletonTypes SkeletonType;
		public HashSet< Actors > ActorsBackView = new HashSet< Actors >();
		public HashSet< Actors > ActorsFrontView = new HashSet< Actors >();
		public HashSet< ActorEmotes > ActorEmotesSkeleton = new HashSet< ActorEmotes >();
		public HashSet< SkeletonSlots > SkeletonSlotsSkeleton = new HashSet< SkeletonSlots >();
		
		public Skeletons( AmfArray amf )
		{
			Deserialize( amf );
		}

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
			if ( amf.AssociativeElements.TryGetValue( "skeletonDataJson", out value ) )
			{
				this.skeletonDataJson = System.Convert.ToString( value );
			}
			else
			{
				this.skeletonDataJson = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "skeletonTypeId", out value ) )
			{
				// Left at 0 when absent, and nothing here checks it against any loaded skeleton
				// type.
				this.skeletonTypeId = System.Convert.ToInt32( value );
			}
			
		}
	}
}
