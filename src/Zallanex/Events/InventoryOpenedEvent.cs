/*
 * Event carrying an IsOpen flag assigned after construction through the public setter.
 */
using TalriTec.EventModel;


namespace Zallanex.Events
{

	public class InventoryOpenedEventArgs
	{
		public InventoryOpenedEventArgs() {}
		public bool IsOpen { get; set; }
	}

	public class InventoryOpenedEvent : CompositeEvent<InventoryOpenedEventArgs> { }
}
