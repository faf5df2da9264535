/*
 * Plain AMF-mapped records: SmartphoneData holds two dialog ids, and SpentsData holds the
 * per-stat-code list of SpentData that SaveData.SaveExpense caps at 100.
 */
using System;
using TalriTec.FancyAmf;

namespace Zallanex.DataLayer.Persistence
{
	[Serializable]
	[AmfObject]
	public class SmartphoneData
	{
		public SmartphoneData()
		{
		}

		public int SmsingDialog { get; set; }

		public int CallingDialog { get; set; }
	}

	[AmfObject]
	public class SpentsData
	{
		/// <summary>
		/// The list is null after construction; SaveExpense creates it.
		/// </summary>
		public System.Collections.Generic.List<SpentData> spents;
		public SpentsData()
		{
		}

	}

	[AmfObject]
	public class SpentData
	{
		public double timestamp;
		public int amount;
		public int boughtObjectId;
		public int boughtObjectAmount;
		public SpentData()
		{
		}
	}

}
