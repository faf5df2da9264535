/*
 * Event type whose payload is a ToggleBankEventArgs instance.
 */
using TalriTec.EventModel;

public class ToggleBankEvent : CompositeEvent<ToggleBankEventArgs>
{
}
