/*
 * Creates a skeleton type record from an AMF associative array, reading only id and title; a
 * missing title becomes an empty string.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class SkeletonTypes
	{
		public int id;
		public System.String title;
		/// <summary>
		/// Created empty and not populated during deserialization.
		/// </summary>
		public HashSet< Skeletons > SkeletonsSkeletonType = new HashSet< Skeletons >();
		
		public SkeletonTypes( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// id 1 with title "A" gives "[1] A".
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
			
		}
	}
}
