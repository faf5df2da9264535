/*
 * Argument-free event type built on the non-generic CompositeEvent.
 */
using TalriTec.EventModel;

public class ToggleShopWindowEvent : CompositeEvent
{ }
