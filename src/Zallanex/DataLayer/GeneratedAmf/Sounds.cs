/*
 * Builds a sound record from an AMF associative array; Deserialize reads id and the three text
 * keys code, url and title, turning each missing text key into an empty string. The eight
 * back-reference sets start empty and Deserialize never adds to them.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class Sounds
	{
		public int id;
		public System.String code;
		/// <summary>
		/// Kept as text exactly as received; the code does not check its format or whether it
		/// resolves.
		/// </summary>
		public System.String url;
		public System.String title;
		public HashSet< Quests > QuestsInitSound = new HashSet< Quests >();
		public HashSet< Maps > MapsMapMusic = new HashSet< Maps >();
		public HashSet< Rooms > RoomsRoomEnterSound = new HashSet< Rooms >();
		public HashSet< Rooms > RoomsRoomMusic = new HashSet< Rooms >();
		public HashSet< PhoneApps > PhoneAppsSound = new HashSet< PhoneApps >();
		public HashSet< Sexes > SexesSound = new HashSet< Sexes >();
		public HashSet< Works > WorksSound = new HashSet< Works >();
		public HashSet< Works > WorksSoundDone = new HashSet< Works >();
		
		public Sounds( AmfArray amf )
		{
			Deserialize( amf );
		}

    /// <summary>
    /// Shows code then title, so code "c1" and title "Click" give "[c1] Click".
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
			// The lookups run in a fixed order, but no later step depends on an earlier value, so
			// reordering them changes nothing.
			if ( amf.AssociativeElements.TryGetValue( "code", out value ) )
			{
				this.code = System.Convert.ToString( value );
			}
			else
			{
				this.code = string.Empty;
			}
			if ( amf.AssociativeElements.TryGetValue( "url", out value ) )
			{
				this.url = System.Convert.ToString( value );
			}
			else
			{
				this.url = string.Empty;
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
