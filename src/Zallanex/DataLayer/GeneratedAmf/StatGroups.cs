/*
 * Holds one group of stats, filled from an AMF array at construction. The static fields hold the
 * known group codes.
 */
using TalriTec.FancyAmf;
using Interlace.Amf;
using System;


namespace Zallanex.DataLayer.GeneratedAmf
{
	
	public class StatGroups
	{
		
		/// <summary>
		/// Matched against the code field here and against Stats.statGroupCode.
		/// </summary>
		public static readonly string PhysicalAttributes = "physAttrs";
		
		public static readonly string SocialAttributes = "socAttrs";
		

		public StatGroups(AmfArray amf)
		{
			Deserialize( amf );
		}




		/// <summary>
		/// Shows code and title, so "physAttrs" with a title gives "[physAttrs] &lt;title&gt;".
		/// </summary>
		public string DisplayName { get { return string.Format("[{0}] {1}",code, title); } }




		
		public int id;


		public string title;


		public string code;

		
		
		
		public System.Collections.Generic.HashSet<Stats> StatsStatGroup = new System.Collections.Generic.HashSet<Stats> ();
		
		
		
		/// <summary>
		/// Missing strings become empty; a missing id stays 0.
		/// </summary>
		void Deserialize(AmfArray amf)
		{
			object value;
			
			
			if ( amf.AssociativeElements.TryGetValue("id", out value))
            {
				id = Convert.ToInt32( value );
            }
			
			if ( amf.AssociativeElements.TryGetValue("title", out value))
            {
				title = Convert.ToString( value );
            }
	        else
	        {
	        	title = string.Empty;
	        }
			
			if ( amf.AssociativeElements.TryGetValue("code", out value))
            {
				code = Convert.ToString( value );
            }
	        else
	        {
	        	code = string.Empty;
	        }
			



		}
	}
}
