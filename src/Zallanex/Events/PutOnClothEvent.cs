/*
 * One cloth-id argument class serves both PutOnClothEvent and TakeOfClothEvent; the two differ
 * only by event type.
 */
namespace Zallanex.Events
{
    using TalriTec.EventModel;

    public class PutOnClothEventArgs
    {
        private int m_iClothId;

        public PutOnClothEventArgs(int iClothId)
        {
            this.m_iClothId = iClothId;
        }

        /// <summary>
        /// Read-only: set once through the constructor.
        /// </summary>
        public int ClothId
        {
            get
            {
                return this.m_iClothId;
            }
        }
    }

    public class PutOnClothEvent : CompositeEvent<PutOnClothEventArgs> { }

    public class TakeOfClothEvent : CompositeEvent<PutOnClothEventArgs> { }
}
