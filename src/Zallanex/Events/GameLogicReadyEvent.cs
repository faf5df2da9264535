/*
 * Event with no payload, built on the non-generic CompositeEvent.
 */
using UnityEngine;
using TalriTec.EventModel;


namespace Zallanex.Events
{
	public class GameLogicReadyEvent : CompositeEvent { }
}
