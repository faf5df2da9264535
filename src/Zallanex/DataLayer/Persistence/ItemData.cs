/*
 * Records an owned item with its id, stack size and the time it was acquired.
 */
using TalriTec.FancyAmf;
using System;

namespace Zallanex.DataLayer.Persistence
{
    [AmfObject]
    [Serializable]
    public class ItemData
    {
        /// <summary>
        /// Leaves every field 0, including the timestamp, unlike the other constructors.
        /// </summary>
        public ItemData()
        {

        }

        /// <summary>
        /// Defaults the stack to 1; the next constructor stamps the current time.
        /// </summary>
        public ItemData(int itemId) : this(itemId, 1)
        {

        }

        public ItemData(int itemId, int stackSize)
        {
            AquisitionTimestamp = TalriTec.Utils.TimeUtils.GetCurrentTimestamp();
            ItemId = itemId;
            StackSize = stackSize;
        }

        public int ItemId { get; set; }
        public int StackSize { get; set; }
        public double AquisitionTimestamp { get; set; }
    }
}
