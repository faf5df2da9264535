/*
 * Guide contract with HideSmh and a check on an int id. Its remaining methods guide to active
 * work, the map, a room, the phone with a message, a work type, work in a room, an application, a
 * quest, an NPC, or a shop item, and each of these takes GuideInfo.
 */
using Zallanex.Infrastructure;

using System;



namespace Zallanex.Services
{
	public interface IFollowupGuide
	{
		void HideSmh();

		bool CheckID(int id);

		void GuideToAnyActiveWork(GuideInfo info);

		void GuideToMap(GuideInfo info);

		void GuideToRoom(Int32 roomId, GuideInfo info);

		void GuideToPhone(String msg, GuideInfo info);

		void GuideToWorkOfType(Int32 workTypeId, GuideInfo info);

		void GuideToWorkInRoom(Int32 workInRoomId, GuideInfo info);

		void GuideToApplication(Int32 applicationId, GuideInfo info);

		void GuideToQuest(Int32 questId, GuideInfo info);

		void GuideToNpc(Int32 npcId, GuideInfo info);

		void GuideToShopItem(Int32 itemId, GuideInfo info);
	}
}
