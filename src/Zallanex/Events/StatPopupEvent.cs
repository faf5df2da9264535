namespace Zallanex.Events {
	using System;
	using TalriTec.EventModel;
	using Zallanex.DataLayer.GeneratedAmf;

	#region Stat Popup

	public class StatPopupEventArgs {
		public StatPopupEventArgs() {
		}

		public Stats Stat { get; set; }

		public bool Bank { get; set; }

		/// <summary>
		/// Optional callback, null unless set; Bank likewise defaults to false.
		/// </summary>
		public Action ButtonBankAction { get; set; }
	}

	public class StatPopupEvent : CompositeEvent<StatPopupEventArgs> { }
	
	public class ItemPopupEventArgs : EventArgs {
		/// <summary>
		/// Public field left null until the publisher assigns it.
		/// </summary>
		public Items m_item;
	}

	public class ItemPopupEvent : CompositeEvent<ItemPopupEventArgs> {}

	#endregion

	/// <summary>
	/// Closes popups which may not close themselves.
	/// For example silent background clicks caught by
	/// UICamera manager,
	/// </summary>
	public class ClosePopupEvent : CompositeEvent {}
}
