/*
 * Loads a settings record from an AMF associative array via a single Deserialize call in the
 * constructor. Text keys fall back to empty strings; offlineDelay, tileSize and timeCheatThreshold
 * stay 0 and enterPrice stays 0.0 when their keys are missing. None of the conversions is guarded,
 * so one malformed value aborts construction of the whole record.
 */
using System;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Settings
	{
		public int id;
		public System.String projectTitle;
		public System.String dummyText;
		public System.Int32 offlineDelay;
		public System.Int32 tileSize;
		public System.Double enterPrice;
		public System.String enterPriceStatId;
		public System.Int32 timeCheatThreshold;
		public System.String webUnity;
		public System.String webHTML;
		
		public Settings( AmfArray amf )
		{
			Deserialize( amf );
		}

    public string DisplayName
    {
      get
      {
        return string.Format("[{0}]", this.id);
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
			if ( amf.AssociativeElements.TryGetValue( "projectTitle", out value ) )
			{
				this.projectTitle = System.Convert.ToString( value );
			}
			else
			{
				this.projectTitle = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "dummyText", out value ) )
			{
				this.dummyText = System.Convert.ToString( value );
			}
			else
			{
				this.dummyText = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "offlineDelay", out value ) )
			{
				// A value of 0 here cannot be told apart from a missing key, since neither case
				// writes a different marker.
				this.offlineDelay = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "tileSize", out value ) )
			{
				this.tileSize = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "enterPrice", out value ) )
			{
				this.enterPrice = System.Convert.ToDouble( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "enterPriceStatId", out value ) )
			{
				this.enterPriceStatId = System.Convert.ToString( value );
			}
			else
			{
				this.enterPriceStatId = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "timeCheatThreshold", out value ) )
			{
				// Stored as received, with no lower or upper bound applied.
				this.timeCheatThreshold = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "webUnity", out value ) )
			{
				this.webUnity = System.Convert.ToString( value );
			}
			else
			{
				this.webUnity = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "webHTML", out value ) )
			{
				this.webHTML = System.Convert.ToString( value );
			}
			else
			{
				this.webHTML = string.Empty;
			}
		}
	}
}
