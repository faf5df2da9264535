/*
 * Reads one rate limit entry from an AMF associative array: cmd and serverPool are text with
 * empty-string fallbacks, and cnt and rate are integers that stay 0 when absent. The ServerPool
 * reference is declared but not set by Deserialize.
 */
using System;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class ServerRateLimits
	{
		public int id;
		public System.String cmd;
		/// <summary>
		/// Held as text, separate from the ServerPool reference field; nothing in this class links
		/// the two.
		/// </summary>
		public System.String serverPool;
		public System.Int32 cnt;
		public System.Int32 rate;
		public ServerPools ServerPool;
		
		public ServerRateLimits( AmfArray amf )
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
			if ( amf.AssociativeElements.TryGetValue( "cmd", out value ) )
			{
				this.cmd = System.Convert.ToString( value );
			}
			else
			{
				this.cmd = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "serverPool", out value ) )
			{
				this.serverPool = System.Convert.ToString( value );
			}
			else
			{
				this.serverPool = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "cnt", out value ) )
			{
				// No check ties cnt to rate, so zero or negative values are stored as given.
				this.cnt = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "rate", out value ) )
			{
				this.rate = System.Convert.ToInt32( value );
			}
		}
	}
}
