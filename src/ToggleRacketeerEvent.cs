/*
 * Event type with no argument payload, derived from the plain CompositeEvent.
 */
using TalriTec.EventModel;

public class ToggleRacketeerEvent : CompositeEvent
{ }
