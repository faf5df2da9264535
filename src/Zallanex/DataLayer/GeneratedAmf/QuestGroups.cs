/*
 * Reads a quest group record from an AMF associative array; Deserialize fills id, title, order and
 * code, turning missing text keys into empty strings while a missing order stays 0.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;
using TalriTec;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class QuestGroups
	{
		public int id;
		public System.String title;
		public System.Int32 order;
		public System.String code;
		/// <summary>
		/// Starts empty and Deserialize never adds to it, so it stays empty unless other code
		/// inserts quests.
		/// </summary>
		public HashSet< Quests > QuestsGroup = new HashSet< Quests >();
		
		public QuestGroups( AmfArray amf )
		{
			Deserialize( amf );
		}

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
			if ( amf.AssociativeElements.TryGetValue( "order", out value ) )
			{
				// If the value arrives as a double, Convert.ToInt32 rounds half to even, so 2.5
				// becomes 2 and 3.5 becomes 4.
				this.order = System.Convert.ToInt32( value );
			}
			if ( amf.AssociativeElements.TryGetValue( "code", out value ) )
			{
				this.code = System.Convert.ToString( value );
			}
			else
			{
				this.code = string.Empty;
			}
			
		}
	}
}
