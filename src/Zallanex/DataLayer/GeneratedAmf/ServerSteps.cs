/*
 * Builds a step table record from an AMF associative array, reading id, label and an
 * integer-to-integer steps map through FancyAmf.DeserializeDictionary.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class ServerSteps
	{
		public int id;
		public System.String label;
		/// <summary>
		/// Stays null when the "steps" key is absent, since no fallback is assigned, so readers
		/// must allow for a null map.
		/// </summary>
		public Dictionary< System.Int32, System.Int32 > steps;
		
		public ServerSteps( AmfArray amf )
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
			if ( amf.AssociativeElements.TryGetValue( "label", out value ) )
			{
				this.label = System.Convert.ToString( value );
			}
			else
			{
				this.label = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "steps", out value ) )
			{
				// The cast has no try/catch here, so a non-array value throws InvalidCastException
				// out of the constructor and no record is built.
				this.steps = TalriTec.FancyAmf.FancyAmf.DeserializeDictionary< System.Int32, System.Int32 >( new Dictionary< System.Int32, System.Int32 >(), (AmfArray)( value ) );
			}
		}
	}
}
