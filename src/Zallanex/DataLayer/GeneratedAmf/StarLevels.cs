/*
 * Reads a level entry from an AMF associative array; Deserialize converts level, stats, starsCount
 * and starType to integers that stay 0 when missing, and title falls back to an empty string. The
 * StarType reference is not set here.
 */
using System;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class StarLevels
	{
		public int id;
		public System.Int32 level;
		public System.String title;
		public System.Int32 stats;
		public System.Int32 starsCount;
		/// <summary>
		/// Numeric value from the "starType" key, stored separately from the StarType reference
		/// below.
		/// </summary>
		public System.Int32 starType;
		public StarTypes StarType;
		
		public StarLevels( AmfArray amf )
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
			if ( amf.AssociativeElements.TryGetValue( "level", out value ) )
			{
				this.level = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "title", out value ) )
			{
				this.title = System.Convert.ToString( value );
			}
			else
			{
				this.title = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "stats", out value ) )
			{
				this.stats = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "starsCount", out value ) )
			{
				this.starsCount = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "starType", out value ) )
			{
				// If the value arrives as a double, Convert.ToInt32 rounds half to even, so 1.5
				// becomes 2 and 0.5 becomes 0.
				this.starType = System.Convert.ToInt32( value );
			}
		}
	}
}
