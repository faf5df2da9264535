/*
 * Turns one AMF associative array into a notification record through the constructor's single call
 * to Deserialize. Text keys that are missing become empty strings; the two integer keys, id and
 * delay, stay 0 when missing because they have no fallback branch.
 */
using System;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class PushNotifications
	{
		public int id;
		public System.String title;
		public System.String code;
		public System.String text;
		public System.Int32 delay;
		
		public PushNotifications( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// Combines code and title, so code "a1" with title "Hello" gives "[a1] Hello"; a record with
    /// neither key gives "[] ".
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
			if ( amf.AssociativeElements.TryGetValue( "text", out value ) )
			{
				this.text = System.Convert.ToString( value );
			}
			else
			{
				this.text = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "delay", out value ) )
			{
				// A missing key and an explicit 0 look the same afterwards; a non-numeric value
				// throws out of the constructor.
				this.delay = System.Convert.ToInt32( value );
			}
		}
	}
}
