/*
 * Callback contract for commands that carry an untyped argument list, received user data, show and
 * hide notices, currency rewards and news count changes.
 */
using System.Collections.Generic;

namespace PelraRel
{
	public interface IFzObserver
	{
		void executeCommand(string command, List<object> arguments);

		void userDataDidReceive(string data);

		void onHide();

		void onOfferHide();

		void onOfferShow();

		void onShow();

		void onUserReward(string currency, int amount);

		void newsCountChange(int newsCount);
	}
}
