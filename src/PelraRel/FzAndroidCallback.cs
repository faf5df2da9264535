/*
 * A Java observer proxy whose methods are called from Java, possibly off the Unity main thread.
 * Each callback stores its data in static fields or locked queues and posts a handler through
 * Funzay.RunOnMainThread, so IFzObserver methods run on the Unity main thread during
 * Funzay.Update. User data and player info are plain statics that the Funzay wrappers read and
 * write directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PelraRel.MiniJSON;

namespace PelraRel {

	/// <summary>
	/// Funzay android callback.
	/// </summary>
	class FunzayAndroidCallback : AndroidJavaProxy {
				
		/// <summary>
		/// The user data.
		/// </summary>
		public static string UserData = string.Empty;
		
		/// <summary>
		/// The name of the user.
		/// </summary>
		public static string userName = string.Empty;
		
		/// <summary>
		/// The user ID.
		/// </summary>
		public static long userId = 0L;
		
		/// <summary>
		/// The user scores.
		/// </summary>
		public static long userScores = 0L;
		/// <summary>
		/// Only the latest value is kept, so each queued newsCountChange reports whatever count is
		/// current when it runs.
		/// </summary>
		private static int newsCurrentCount = 0;
		/// <summary>
		/// Rewards and commands are queued as strings, so several arrivals before one drain are
		/// each delivered. Each posted handler drains the whole queue, so later handlers may find
		/// it empty.
		/// </summary>
		private static Queue<string> AccrualQueue = new Queue<string>();
		private static Queue<string> CommandsQueue = new Queue<string>();
		/// <summary>
		/// Implements the named Java observer interface; Java calls reach the methods below by
		/// name.
		/// </summary>
		public FunzayAndroidCallback() : base("com.talritec.fzmobile.fzview.observer.FzObserver") {

		}

		public void onEventsCountChange(int eventsCount) {
			// do nothing
		}

		public void onHide() {
			Funzay.RunOnMainThread(mainHide);
		}

		public void onOfferHide() {
			Funzay.RunOnMainThread(offerHide);
		}
		
		public void onOfferShow() {
			Funzay.RunOnMainThread(offerShow);
		}
		
		public void onShow() {
			Funzay.RunOnMainThread(mainShow);
		}

		public void onUserData(string data) {
			UserData = data;
		}
		
		public void onUserReward(string currency, int amount) {
			// Encoded as "amount#currency", e.g. 10 and "coins" become "10#coins", which
			// userRewarded splits back apart.
			lock (AccrualQueue) { AccrualQueue.Enqueue(amount.ToString() + "#" + currency); }
			Funzay.RunOnMainThread(userRewarded);
		}

		public AndroidJavaObject getPlayerInfo() {
			// Uses the values from Funzay.SetPlayerInfo, or 0 and empty if it was never called.
			return new AndroidJavaObject("com.talritec.fzmobile.common.PlayerInfo", userId, userName, userScores);
		}
		
		void didReceiveUnknownJSMessage(string method, string arguments) {
			// Wraps the raw arguments in JSON object text, e.g. "buy" with [1] gives
			// {"command":"buy","params":[1]}. The arguments must be JSON array text for the List
			// cast in executeCommand to succeed.
			lock (CommandsQueue) { CommandsQueue.Enqueue("{\"command\":\"" + method + "\",\"params\":" + arguments + "}"); }
			Funzay.RunOnMainThread(executeCommand);
		}

		void onNewsUpdate(int newsCount) {
			newsCurrentCount = newsCount;
			Funzay.RunOnMainThread(newsCountChange);
		}

		private void mainHide() {
			foreach (IFzObserver observer in Funzay.ObserverList) {
				observer.onHide();
			}
		}

		private void mainShow() {
			foreach (IFzObserver observer in Funzay.ObserverList) {
				observer.onShow();
			}
		}

		private void offerHide() {
			foreach (IFzObserver observer in Funzay.ObserverList) {
				observer.onOfferHide();
			}
		}

		private void offerShow() {
			foreach (IFzObserver observer in Funzay.ObserverList) {
				observer.onOfferShow();
			}
		}

		private void newsCountChange() {
			foreach (IFzObserver observer in Funzay.ObserverList) {
				observer.newsCountChange(newsCurrentCount);
			}
		}
		
		private void userRewarded() {
			while(true) {
				string data2;
				lock (AccrualQueue) {
					if (AccrualQueue.Count == 0) break;
					data2 = AccrualQueue.Dequeue();
				}
				string[] rewarded = data2.Split('#');
				if (rewarded.Length > 1) {
					foreach (IFzObserver observer in Funzay.ObserverList) {
						observer.onUserReward(rewarded[1], System.Convert.ToInt32(rewarded[0]));
					}
				}
			}
		}
		
		
		private void executeCommand() {
			while(true) {
				string data2;
				lock (CommandsQueue) {
					if (CommandsQueue.Count == 0) break;
					data2 = CommandsQueue.Dequeue();
				}
				Dictionary<string, object> message = (Dictionary<string, object>) Json.Deserialize(data2);
				
				foreach (IFzObserver observer in Funzay.ObserverList) {
					observer.executeCommand((string)message["command"], (List<object>)message["params"]);
				}
			}
		}
	}
}
