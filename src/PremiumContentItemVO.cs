/*
 * Pairs a premium content record with a status, and every assignment to status publishes a
 * PremiumItemStatusEvent carrying this wrapper, using the event resolved once from the aggregator
 * at construction.
 */
using Zallanex.DataLayer.Amf;
using UnityEngine;
using TalriTec.EventModel;

using Zallanex.Events;
using mhl = Zallanex.DataLayer.GeneratedAmf;

public class PremiumItemVO
{
    PremiumItemStatusEvent m_premiumStatusEvent;
    PremiumItemStatus m_status;

    public PremiumItemVO()
    {
        this.m_premiumStatusEvent = Zallanex.Infrastructure.NiftyInsert.Get<IEventAggregator>().GetEvent<PremiumItemStatusEvent>();
    }

    public mhl.PremiumContent article;

    public PremiumItemStatus status
    {
        get
        {
            return m_status;
        }
        set
        {
            m_status = value;
            // Publishes on every set, even when the new status equals the old one; without an
            // event the value is only stored.
            if (this.m_premiumStatusEvent != null)
            {
                this.m_premiumStatusEvent.Publish(new PremiumItemStatusEventArgs() { item = this });
            }
        }
    }
}
