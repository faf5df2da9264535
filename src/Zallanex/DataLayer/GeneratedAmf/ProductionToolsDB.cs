/*
 * Builds one record from an AMF associative array: the constructor passes the array to
 * Deserialize, which looks up each key by the matching field name and converts the value it finds.
 * The integer id keeps its default of 0 when its key is absent, while each of the eight text
 * fields falls back to an empty string, so a missing key never leaves a text field null. A
 * conversion error on any key escapes the constructor and no instance results.
 */
using System;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class ProductionToolsDB
	{
		public int id;
		public System.String webData;
		public System.String aehData;
		public System.String aahData;
		public System.String aphData;
		public System.String ashData;
		public System.String adhData;
		public System.String ih2Data;
		public System.String isData;
		
		public ProductionToolsDB( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// Shows only the id in brackets, so id 12 reads as "[12]".
    /// </summary>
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
			
			// id is read first and has no else branch, so a missing key leaves 0; non-numeric text
			// throws FormatException out of the constructor.
			if ( amf.AssociativeElements.TryGetValue( "id", out value ) )
			{
				this.id = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "webData", out value ) )
			{
				// A key that is present but holds null also yields an empty string, because
				// Convert.ToString returns String.Empty for a null object.
				this.webData = System.Convert.ToString( value );
			}
			else
			{
				this.webData = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "aehData", out value ) )
			{
				this.aehData = System.Convert.ToString( value );
			}
			else
			{
				this.aehData = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "aahData", out value ) )
			{
				this.aahData = System.Convert.ToString( value );
			}
			else
			{
				this.aahData = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "aphData", out value ) )
			{
				this.aphData = System.Convert.ToString( value );
			}
			else
			{
				this.aphData = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "ashData", out value ) )
			{
				this.ashData = System.Convert.ToString( value );
			}
			else
			{
				this.ashData = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "adhData", out value ) )
			{
				this.adhData = System.Convert.ToString( value );
			}
			else
			{
				this.adhData = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "ih2Data", out value ) )
			{
				this.ih2Data = System.Convert.ToString( value );
			}
			else
			{
				this.ih2Data = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "isData", out value ) )
			{
				this.isData = System.Convert.ToString( value );
			}
			else
			{
				this.isData = string.Empty;
			}
		}
	}
}
