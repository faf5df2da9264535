/*
 * Row of the buff type table, built from an AMF associative array: id, code and title. Missing
 * strings become empty and a missing id stays 0. Static strings list known buff codes, and the
 * Buffs set starts empty.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class BuffTypes
    {
    	public static readonly string Quest = "quest";
		public static readonly string Item = "item";
		public static readonly string Trauma = "trauma";
		public static readonly string Hockey = "hockey";
		public static readonly string Debug = "debug";
		public static readonly string Furniture = "furniture";
    
        public int id;
        public string code;
        public string title;
        public HashSet<Buffs> BuffsBuffType = new HashSet<Buffs>();
        
        public BuffTypes(AmfArray amf)
        {
            Deserialize(amf);
        }
        
        
        
        public string DisplayName
        {
            // Uses the string code, so code "item" and title "Potion" give "[item] Potion".
            get { return string.Format("[{0}] {1}", code, title); }
        }
        
        private void Deserialize(AmfArray amf)
        {
            object valueId;
            object valueCode;
            object valueTitle;

            if (amf.AssociativeElements.TryGetValue("id", out valueId))
                id = Convert.ToInt32(valueId);

            // Code becomes empty, never null, when the key is absent.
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
