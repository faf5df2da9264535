/*
 * Row of the clothing type table, built from an AMF associative array: id, code and title. Missing
 * strings become empty. The static strings are the codes that ClothSets.Dress compares a cloth's
 * type code against to choose a slot.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ClothTypes
    {
    	public static readonly string Jacket = "jacket";
		public static readonly string Pants = "pants";
		public static readonly string Boots = "boots";
		public static readonly string Accessory = "accessory";
		public static readonly string Skirt = "skirt";
		public static readonly string Skin = "skin";
		public static readonly string Head = "head";
		public static readonly string Haircut = "haircut";
    
        public int id;
        /// <summary>
        /// Compared with the constants by ordinary string equality, so case and spelling must match
        /// exactly for Dress to find a slot.
        /// </summary>
        public string code;
        public string title;
        public HashSet<Clothes> ClothesClothType = new HashSet<Clothes>();
        
        public ClothTypes(AmfArray amf)
        {
            Deserialize(amf);
        }
        
        
        
        public string DisplayName
        {
            get { return string.Format("[{0}] {1}", code, title); }
        }
        
        private void Deserialize(AmfArray amf)
        {
            object valueId;
            object valueCode;
            object valueTitle;

            if (amf.AssociativeElements.TryGetValue("id", out valueId))
                id = Convert.ToInt32(valueId);

            // A missing code becomes empty and matches none of the constants.
            if (amf.AssociativeElements.TryGetValue("code", out valueCode))
                code = Convert.ToString(valueCode);
            else
                code = string.Empty;

            if (amf.AssociativeElements.TryGetValue("title", out valueTitle))
                title = Convert.ToString(valueTitle);
            else
                title = string.Empty;
        }
    }
}
