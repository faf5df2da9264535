/*
 * Builds a server pool record from an AMF associative array through Deserialize. The three text
 * keys title, code and dispatcher fall back to empty strings; service is a boolean that stays
 * false when its key is missing, and the rate-limit set is created empty and not filled here.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class ServerPools
	{
		public int id;
		public System.String title;
		public System.String code;
		public System.String dispatcher;
		public System.Boolean service;
		public HashSet< ServerRateLimits > ServerRateLimitsServerPool = new HashSet< ServerRateLimits >();
		
		public ServerPools( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// Built from code rather than id, so two pools with equal code and title display identically.
    /// </summary>
    public string DisplayName
    {
      get
      {
        return string.Format("[{0}] {1}", (object) this.code, (object) this.title);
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
			if ( amf.AssociativeElements.TryGetValue( "code", out value ) )
			{
				this.code = System.Convert.ToString( value );
			}
			else
			{
				this.code = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "dispatcher", out value ) )
			{
				this.dispatcher = System.Convert.ToString( value );
			}
			else
			{
				this.dispatcher = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "service", out value ) )
			{
				// A numeric value counts as true when nonzero; text must read "true" or "false" in
				// any case, or the constructor throws.
				this.service = System.Convert.ToBoolean( value );
			}
		}
	}
}
