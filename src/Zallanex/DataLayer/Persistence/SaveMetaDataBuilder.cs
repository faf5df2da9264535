/*
 * Builds a summary AmfArray from a raw AMF save array by taking selected SaveData fields, passing
 * each through a DefaultMetaParser and storing the result under a readable label. The label table
 * is created on the first BuildMetaData call and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using TalriTec.EventModel;
using Interlace.Amf;
using TalriTec.Utils;

namespace Zallanex.DataLayer.Persistence
{
	public class SaveMetaDataBuilder
	{
		private Dictionary<string, DefaultMetaParser> metaParsers_;

		public SaveMetaDataBuilder()
		{

		}

		private void CreateMetaDataStructure_()
		{
			metaParsers_ = new Dictionary<string, DefaultMetaParser>();

			// The keys are the names under which the AMF array stores SaveData's auto-properties,
			// so a property renamed in SaveData no longer matches here and its entry is skipped.
			metaParsers_.Add("<QuestJournal>k__BackingField", new DefaultMetaParser{ Key = "Current Quests" });
			metaParsers_.Add("<CompleteQuests>k__BackingField", new DefaultMetaParser{ Key = "Complete Quests" });
			metaParsers_.Add("<BoughtItemsIds>k__BackingField", new DefaultMetaParser{ Key = "Bought Items" });
			metaParsers_.Add("<PlayersData>k__BackingField", new DefaultMetaParser{ Key = "Buffs and stats by Player" });
			metaParsers_.Add("<CurrentPlayerActorId>k__BackingField", new DefaultMetaParser { Key = "Current Player Actor" });
			metaParsers_.Add("<PaymentsData>k__BackingField", new DefaultMetaParser { Key = "Payments" });
			metaParsers_.Add("<Expenses>k__BackingField", new DefaultMetaParser { Key = "Expenses" });
		}

		public AmfArray BuildMetaData(AmfArray saveData)
		{
			if (metaParsers_ == null)
			{
				CreateMetaDataStructure_();
			}
			
			var sw = Stopwatch.StartNew();
			var saveDataMetaData = new AmfArray();
			try
			{
				foreach (var metaParser in metaParsers_)
				{
					object fieldValue;
					// Fields missing from the array are skipped, and a value that is not an
					// AmfArray reaches Parse as null.
					if (saveData.AssociativeElements.TryGetValue(metaParser.Key, out fieldValue))
					{
						saveDataMetaData[metaParser.Value.Key] = metaParser.Value.Parse(fieldValue as AmfArray);
					}
				}
			}
			catch (Exception e)
			{
				// An exception ends the loop, but the labels added before it are still returned.
				Log.Error("Error creating save metadata:\n{0}", e.FullMessage());
			}

			return saveDataMetaData;
		}
	}

}
