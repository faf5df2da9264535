using System;
using Zallanex.Models;
using UnityEngine;

namespace Zallanex.Infrastructure
{
	/// <summary> The follow-up service. Makes the little UI arrow with its own logic, to
	/// guide the player when abandoned. Used for manipulating with the logic of arrow-like guides.
	/// The interface is implemented with automatism of the IFollowupGuide, where it 
	/// interacts with NotificationCenter to decide an actual decision on what to show and where.</summary>
	public interface IFollowupService
	{
		bool LockByQuest
		{
			get;
			set;
		}

		/// <summary>
		/// IsEnabled and LockByQuest are separate settable booleans.
		/// </summary>
		bool IsEnabled
		{
			get;
			set;
		}

		/// <summary>
		/// Every GuideTo method takes a target id, the message text and an Int32 flags value.
		/// </summary>
		void GuideToRoom(Int32 roomId, String text, Int32 flags);

		void GuideToAnyActiveWork(String text, Int32 flags);

		void GuideToWorkOfType(Int32 workTypeId, String text, Int32 flags);

		void GuideToWorkInRoom(Int32 workInRoomId, String text, Int32 flags);

		void GuideToInterfaceElement(Int32 elementId, String text, Int32 flags);

		void GuideToNpc(Int32 npcId, String text, Int32 flags);

		void GiudeToShopItem(Int32 itemId, String text, Int32 flags);
		
		void ResetSmh();
	}
}
