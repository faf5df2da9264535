/*
 * Reads one clothing row from an AMF associative array. The constructor calls Deserialize, which
 * copies the title, clothTypeId, colorized flag, bundle strings, item number and an int-to-string
 * emotionsBundle dictionary. The ClothType and Item references stay null and the nine relation
 * sets start empty, because Deserialize fills only the raw key values. Absent strings become
 * empty, absent numbers and flags stay 0 or false, and an absent emotionsBundle leaves the
 * dictionary null.
 */
using System.Collections.Generic;
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Clothes
    {
        public int id; // UID
        public string title;
        public int clothTypeId;
        public bool colorized;
        public string bundle;
        public int item;
		/// <summary>
		/// The cast to AmfArray in Deserialize is not inside a try, so a value of any other type
		/// throws InvalidCastException out of the constructor.
		/// </summary>
		public Dictionary<int, string> emotionsBundle;
        public string bundleName;
		public ClothTypes ClothType;
		public Items Item;
		/// <summary>
		/// Each of these sets is created empty, and Deserialize adds nothing to any of them.
		/// </summary>
		public HashSet<ClothSets> ClothSetsAccessory = new HashSet<ClothSets>();
		public HashSet<ClothSets> ClothSetsBoots = new HashSet<ClothSets>();
		public HashSet<ClothParts> ClothPartsCloth = new HashSet<ClothParts>();
		public HashSet<ClothSets> ClothSetsHaircut = new HashSet<ClothSets>();
		public HashSet<ClothSets> ClothSetsHead = new HashSet<ClothSets>();
		public HashSet<ClothSets> ClothSetsJacket = new HashSet<ClothSets>();
		public HashSet<ClothSets> ClothSetsPants = new HashSet<ClothSets>();
		public HashSet<ClothSets> ClothSetsSkin = new HashSet<ClothSets>();
		public HashSet<ClothSets> ClothSetsSkirt = new HashSet<ClothSets>();
		
		public Clothes(AmfArray amf)
        {
			Deserialize(amf);
        }
		
		public string DisplayName
		{
			get
			{	
				return string.Format("[{0}] {1}",id,title);
			}
		}

        private void Deserialize(AmfArray amf)
        {
            object buffer;
			
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("title", out buffer))
				this.title = Convert.ToString(buffer);
			else
				this.title = string.Empty;
			if (amf.AssociativeElements.TryGetValue("clothTypeId", out buffer))
				this.clothTypeId = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("colorized", out buffer))
				this.colorized = Convert.ToBoolean(buffer);
			if (amf.AssociativeElements.TryGetValue("bundle", out buffer))
				this.bundle = Convert.ToString(buffer);
			else
				this.bundle = string.Empty;
			if (amf.AssociativeElements.TryGetValue("item", out buffer))
				this.item = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("emotionsBundle", out buffer))
				this.emotionsBundle = FancyAmf.DeserializeDictionary<int, string>(new Dictionary<int, string>(), (AmfArray)buffer);
			if (amf.AssociativeElements.TryGetValue("bundleName", out buffer))
				this.bundleName = Convert.ToString(buffer);
			else
				this.bundleName = string.Empty;
        }
    }
}
