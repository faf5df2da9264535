/*
 * Loads an icon set record from an AMF associative array: Deserialize reads id, title and six
 * integer icon ids, each left at 0 when its key is missing. The six GuiIcons reference fields and
 * the StatsStatIcon set are not touched here, so after construction the references are null and
 * the set is empty.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class StatIcons
	{
		public int id;
		public System.String title;
		public System.Int32 worldIconId;
		public System.Int32 guiIconId;
		public System.Int32 dialogIconId;
		public System.Int32 shopIconId;
		public System.Int32 minigameLargeIconId;
		public System.Int32 minigameSmallIconId;
		/// <summary>
		/// These are declared in alphabetical order, unlike the id fields above, so pair each with
		/// its id by name rather than position.
		/// </summary>
		public GuiIcons DialogIcon;
		public GuiIcons GuiIcon;
		public GuiIcons MinigameLargeIcon;
		public GuiIcons MinigameSmallIcon;
		public GuiIcons ShopIcon;
		public GuiIcons WorldIcon;
		public HashSet< Stats > StatsStatIcon = new HashSet< Stats >();
		
		public StatIcons( AmfArray amf )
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
			// Each icon id is converted on its own; a non-numeric value for any one of them throws
			// and aborts the whole record, discarding the fields already read.
			if ( amf.AssociativeElements.TryGetValue( "worldIconId", out value ) )
			{
				this.worldIconId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "guiIconId", out value ) )
			{
				this.guiIconId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "dialogIconId", out value ) )
			{
				this.dialogIconId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "shopIconId", out value ) )
			{
				this.shopIconId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "minigameLargeIconId", out value ) )
			{
				this.minigameLargeIconId = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "minigameSmallIconId", out value ) )
			{
				this.minigameSmallIconId = System.Convert.ToInt32( value );
			}
		}
	}
}
