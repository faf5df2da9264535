using System;

namespace PelraRel {
	/// <summary>
	/// The keys the game registered with the Funzay community service (placeholders, as the game's other SDK keys).
	/// </summary>
	public static class FunzaySettings
	{
		/// <summary>
		/// Start passes these, with the provider's version and player level, into the Java Settings
		/// object.
		/// </summary>
		public const string AndroidConsumerKey = "YOUR_FUNZAY_CONSUMER_KEY";
		public const string AndroidConsumerSecret = "YOUR_FUNZAY_CONSUMER_SECRET";
		public const string DomainName = "funzay.example";
	}

	/// <summary>
	/// The device id Funzay gave, and its serial number.
	/// </summary>
	public class FzUdidEventArgs : EventArgs
	{
		/// <summary>
		/// Built by Funzay.OnUdidChanged from the two halves of "udid#ursn".
		/// </summary>
		public FzUdidEventArgs(string udid, string ursn)
		{
			Udid = udid;
			Ursn = ursn;
		}

		public string Udid { get; private set; }
		public string Ursn { get; private set; }
	}
}
