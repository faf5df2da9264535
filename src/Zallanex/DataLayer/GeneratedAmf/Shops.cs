/*
 * Holds one shop type with an id, title and code, filled from an AMF array at construction. The
 * static fields list known shop code strings to compare against code. A missing title or code
 * becomes an empty string.
 */
using TalriTec.FancyAmf;
using Interlace.Amf;
using System;


namespace Zallanex.DataLayer.GeneratedAmf
{
	
	public class Shops
	{
		
		/// <summary>
		/// Fixed code values for comparing with the code field. They are readonly statics, not
		/// consts.
		/// </summary>
		public static readonly string Cons = "cons";
		
		public static readonly string Cloth = "clot";
		
		public static readonly string Bank = "bank";
		
		public static readonly string Furniture = "furniture";
		
		public static readonly string Sport = "sport";
		
		public static readonly string Accesorize = "accessorize";
		
		public static readonly string Hair = "hair";
		

		public Shops(AmfArray amf)
		{
			Deserialize( amf );
		}




		/// <summary>
		/// Uses code, not id, so code "bank" with title "Bank" gives "[bank] Bank".
		/// </summary>
		public string DisplayName { get { return string.Format("[{0}] {1}",code, title); } }




		
		public int id;


		public string title;


		public string code;

		
		
		
		public System.Collections.Generic.HashSet<ItemTypes> ItemTypesShop = new System.Collections.Generic.HashSet<ItemTypes> ();
		
		
		
		/// <summary>
		/// Missing strings become empty so that DisplayName and code comparisons never see null.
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
