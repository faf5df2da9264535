/*
 * Builds a slot record from an AMF associative array; Deserialize reads id, title and the two
 * numeric ids skeletonId and skinSlotId, leaving missing integers at 0 and setting a missing title
 * to an empty string.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class SkeletonSlots
	{
		public int id;
		public System.String title;
		public System.Int32 skeletonId;
		public System.Int32 skinSlotId;
		public Skeletons Skeleton;
		/// <summary>
		/// Refers to another SkeletonSlots instance, as does the SkeletonSlotsSkinSlot set below;
		/// neither is assigned by Deserialize, so after construction they are null and empty.
		/// </summary>
		public SkeletonSlots SkinSlot;
		public HashSet< ClothParts > ClothPartsSkeletonSlot = new HashSet< ClothParts >();
		public HashSet< SkeletonSlots > SkeletonSlotsSkinSlot = new HashSet< SkeletonSlots >();
		
		public SkeletonSlots( AmfArray amf )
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
			if ( amf.AssociativeElements.TryGetValue( "skeletonId", out value ) )
			{
				this.skeletonId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "skinSlotId", out value ) )
			{
				this.skinSlotId = System.Convert.ToInt32( value );
			}
			
		}
	}
}
