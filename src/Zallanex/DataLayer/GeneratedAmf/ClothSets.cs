/*
 * Outfit with one Clothes slot per clothing type. Deserialize reads only the numeric ids of each
 * slot's cloth. The Clothes references are not set by it and stay null until assigned, for
 * instance through Dress. Dress puts a cloth in the slot matching its type code. ToClothList
 * returns all eight slots in a fixed order, for code that walks an outfit as a list.
 */
using System;
using System.Collections.Generic;
using Interlace.Amf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class ClothSets
    {
    
        public int id;
        public string title;
        public int accessoryId;
        public int bootsId;
        public int haircutId;
        public int headId;
        public int jacketId;
        public int pantsId;
        public int skinId;
        public int skirtId;
        public Clothes Accessory;
        public Clothes Boots;
        public Clothes Haircut;
        public Clothes Head;
        public Clothes Jacket;
        public Clothes Pants;
        public Clothes Skin;
        public Clothes Skirt;
        public HashSet<Actors> ActorsClothSet = new HashSet<Actors>();
        
        /// <summary>
        /// Leaves every id at 0 and every slot null, for sets built in code rather than read from
        /// AMF.
        /// </summary>
        public ClothSets()
        {
        }
        
        
        public ClothSets(AmfArray amf)
        {
            Deserialize(amf);
        }
        
        /// <summary>
        /// Always eight entries, skin first and accessory last, which is not the field order; empty
        /// slots appear as null entries.
        /// </summary>
        public List<Clothes> ToClothList()
        {
            return new List<Clothes> {
				Skin,
				Haircut,
				Head,
				Jacket,
				Skirt,
				Pants,
				Boots,
				Accessory,
            };
        }
        
        /// <summary>
        /// The first ClothTypes constant equal to the cloth's type code picks the slot, which is
        /// replaced. A code matching none leaves the set unchanged, and a null cloth or ClothType
        /// throws. Only the reference changes; the matching id field keeps its old value.
        /// </summary>
        public void Dress(Clothes newCloth)
        {
        	if (newCloth.ClothType.code == ClothTypes.Skin)
        	{
        		Skin = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Haircut)
        	{
        		Haircut = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Head)
        	{
        		Head = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Jacket)
        	{
        		Jacket = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Skirt)
        	{
        		Skirt = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Pants)
        	{
        		Pants = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Boots)
        	{
        		Boots = newCloth;
        		return;
        	}
        	if (newCloth.ClothType.code == ClothTypes.Accessory)
        	{
        		Accessory = newCloth;
        		return;
        	}
         }
        
        public string DisplayName
        {
            // Uses id rather than a code: id 12 and title "Winter" give "[12] Winter".
            get { return string.Format("[{0}] {1}", id, title); }
        }
        
        private void Deserialize(AmfArray amf)
        {
            object valueId;
            object valueTitle;
            object valueSkinId;
            object valueAccessoryId;
            object valueHeadId;
            object valueHaircutId;
            object valueJacketId;
            object valuePantsId;
            object valueBootsId;
            object valueSkirtId;
           
            if (amf.AssociativeElements.TryGetValue("id", out valueId))
                id = Convert.ToInt32(valueId);
            
            if (amf.AssociativeElements.TryGetValue("title", out valueTitle))
                title = Convert.ToString(valueTitle);
            else
                title = string.Empty;
            // Each slot id is read separately; a missing key leaves that id at 0.
            if (amf.AssociativeElements.TryGetValue("skinId", out valueSkinId))
                skinId = Convert.ToInt32(valueSkinId);
            if (amf.AssociativeElements.TryGetValue("accessoryId", out valueAccessoryId))
                accessoryId = Convert.ToInt32(valueAccessoryId);
            if (amf.AssociativeElements.TryGetValue("headId", out valueHeadId))
                headId = Convert.ToInt32(valueHeadId);
            if (amf.AssociativeElements.TryGetValue("haircutId", out valueHaircutId))
                haircutId = Convert.ToInt32(valueHaircutId);
            if (amf.AssociativeElements.TryGetValue("jacketId", out valueJacketId))
                jacketId = Convert.ToInt32(valueJacketId);
            if (amf.AssociativeElements.TryGetValue("pantsId", out valuePantsId))
                pantsId = Convert.ToInt32(valuePantsId);
            if (amf.AssociativeElements.TryGetValue("bootsId", out valueBootsId))
                bootsId = Convert.ToInt32(valueBootsId);
            if (amf.AssociativeElements.TryGetValue("skirtId", out valueSkirtId))
                skirtId = Convert.ToInt32(valueSkirtId);
          
        }
    }
}
