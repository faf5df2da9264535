/*
 * Event carrying the cloth id put on and the one removed, both fixed at construction through
 * private setters.
 */
using UnityEngine;

using TalriTec.EventModel;

namespace Zallanex.Events
{
	public class DressClothesEventArgs
	{
		public DressClothesEventArgs(int iClothId, int removedClothId)
		{
			ClothId = iClothId;
			RemovedClothId = removedClothId;
		}

		public int RemovedClothId { get; private set; }
		public int ClothId { get; private set; }
	}

	public class DressClothesEvent : CompositeEvent<DressClothesEventArgs> { }
}
