/*
 * Builds a buff record from an AMF associative array: the constructor hands the array to
 * Deserialize, which copies each known key into the matching public field and ignores any other
 * keys. A missing numeric key leaves its field at 0, a missing string becomes empty, and a missing
 * dictionary stays null. The two script-tree fields are decoded inside try blocks, so a bad tree
 * is logged and skipped without stopping the rest of the object. A bad number or dictionary value
 * still throws out of the constructor.
 */
using System.Collections.Generic;
using System;

using Interlace.Amf;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.GeneratedAmf
{
    public class Buffs
    {
        public int id; // UID
        public string buffTypeId;
        public int stackSize;
        public string title;
		public Optional<JsTreeMethod> initialization;
		public Optional<JsTreeMethod> deinitialization;
        public int duration;
		public Dictionary<string, int> stats;
		public Dictionary<string, int> removalCost;
		public BuffTypes BuffType;
		/// <summary>
		/// Deserialize never adds to this set, so it stays empty unless other code fills it.
		/// </summary>
		public HashSet<Items> ItemsBuff = new HashSet<Items>();
		
		public Buffs(AmfArray amf)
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
			
			// id is read first so that the error logs for the script trees below can include it;
			// if the key is absent those logs show [0].
			if (amf.AssociativeElements.TryGetValue("id", out buffer))
				this.id = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("buffTypeId", out buffer))
				this.buffTypeId = Convert.ToString(buffer);
			else
				this.buffTypeId = string.Empty;
			if (amf.AssociativeElements.TryGetValue("stackSize", out buffer))
				this.stackSize = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("title", out buffer))
				this.title = Convert.ToString(buffer);
			else
				this.title = string.Empty;
			if (amf.AssociativeElements.TryGetValue("initialization", out buffer))
			{
				try
				{
					this.initialization = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] Buffs.initialization: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("deinitialization", out buffer))
			{
				try
				{
					this.deinitialization = (Optional<JsTreeMethod>)FancyAmf.DeserializeJsTreeMethod((AmfArray)buffer);
				}
				catch (Exception e)
				{
					Logger.AddRecord("["+this.id+"] Buffs.deinitialization: "+e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("duration", out buffer))
				this.duration = Convert.ToInt32(buffer);
			if (amf.AssociativeElements.TryGetValue("stats", out buffer))
				this.stats = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)buffer);
			if (amf.AssociativeElements.TryGetValue("removalCost", out buffer))
				this.removalCost = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)buffer);
        }
    }
}
