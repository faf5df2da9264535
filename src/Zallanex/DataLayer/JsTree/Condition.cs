/*
 * Exposes boolean predicates for JsTree condition expressions. Each public method carries a short
 * JsTreeMethod name, and Initialize passes the instance to the registry. The predicates cover
 * constants, numeric comparisons, combinators over nested conditions, quest state, player identity
 * and inventory, client environment, and room-object visibility. Most predicates that touch game
 * state catch their exceptions, log them, and answer false.
 */
using System;
using TalriTec.JsTree;
using Zallanex.Infrastructure;
using Ninject;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using UnityEngine;

namespace Zallanex.DataLayer.JsTree {
	[JsTreeClass("cond")]
	public class Condition : IInitializable {
		private IGameLogic gameLogic_;
		private IJsTreeRegistry registry_;
		private MhlAmfTestDataContext context_;
		private IPersistenceService persistence_;

		public Condition(IGameLogic gameLogic, IJsTreeRegistry registry, MhlAmfTestDataContext context, IPersistenceService persistence) {
			context_ = context;
			registry_ = registry;
			gameLogic_ = gameLogic;
			persistence_ = persistence;
		}

		public void Initialize() {
			registry_.RegisterJsTreeObject(this);
		}

		[JsTreeMethod("ctrue")]
		public bool True() {
			return true;
		}

		[JsTreeMethod("cfalse")]
		public bool False() {
			return false;
		}

		[JsTreeMethod("ne")]
		public bool NotEquals(double left, double right) {
			// double.Epsilon is the smallest positive double, so any nonzero difference counts as
			// not equal; Equals below compares exactly.
			return Math.Abs(left - right) > double.Epsilon;
		}

		[JsTreeMethod("isDebugBuild")]
		public bool IsDebugBuild() {
			return MhlUtils.ShowRuntimeDebuggingTools;
		}

		[JsTreeMethod("ge")]
		public bool GreaterEquals(double left, double right) {
			return left >= right;
		}

		[JsTreeMethod("gt")]
		public bool Greater(double left, double right) {
			return left > right;
		}

		[JsTreeMethod("eq")]
		public new bool Equals(double left, double right) {
			return left.Equals(right);
		}

		[JsTreeMethod("le")]
		public bool LessEquals(double left, double right) {
			return left <= right;
		}

		[JsTreeMethod("lt")]
		public bool Less(double left, double right) {
			return left < right;
		}

		[JsTreeMethod("questComplete")]
		public bool QuestComplete(int questId) {
			return gameLogic_.IsQuestComplete(questId);
		}

		[JsTreeMethod("questActive")]
		public bool QuestActive(int questId) {
			return gameLogic_.IsQuestActive(questId);
		}

		[JsTreeMethod("questAvailable")]
		public bool IsQuestAvailable(int questId) {
			try {
				var quest = context_.quests[questId];

				// A quest with no condition set, or whose condition yields no Ok result, counts as
				// met because the default is true.
				var conditionsMet = (bool)quest.condition.InvokeIfSet().Ok.ValueOr((object)true);
				return conditionsMet && !gameLogic_.IsQuestOnCooldown(questId);
			}
			catch (Exception exception) {
				// An unknown quest id or a failing condition lands here, and the quest is then
				// reported unavailable.
				Log.Error("Unable to check [{0}] quest availability condition:\n{1}", questId, exception.FullMessage());
			}

			return false;
		}

        [JsTreeMethod("cor")]
		public bool Or(TalriTec.FancyAmf.JsTreeMethod[] condArray) {
		    // Short-circuits: later conditions are not invoked once one returns true, and an empty
		    // array gives false.
		    for (int idx = 0, count = condArray.Length; idx < count; ++idx)
		        if (condArray[idx].Invoke<bool>().Value)
		            return true;

			return false;
		}

		[JsTreeMethod("cnot")]
		public bool Not(TalriTec.FancyAmf.JsTreeMethod cond) {
			return ! cond.Invoke<bool>().Value;
		}

		[JsTreeMethod("cand")]
		public bool And(TalriTec.FancyAmf.JsTreeMethod[] condArray) {
			// Short-circuits on the first false, and an empty array gives true.
			for (int idx = 0, count = condArray.Length; idx < count; ++idx)
				if (! condArray[idx].Invoke<bool>().Value) 
			        return false;
		    
			return true;
		}

		[JsTreeMethod("playerSex")]
		public bool PlayerSex(int sexCode) {
			var res = false;
			// res stays false if the filtered exception is caught, so a failed lookup reads as a
			// mismatch.
			Exceptions.TryFilterCatch(() => {
			        res = gameLogic_.CurrentPlayerCharacter.Actor.sexCode == sexCode;
			    }, Exceptions.NotFatal, exception => {
					Log.Error("Unable to check player for sex [{0}]:\n{1}", sexCode, exception.FullMessage());
				});
			return res;
		}

		[JsTreeMethod("playerHasItem")]
		public bool PlayerHasItem(int itemId) {
			return ActorHasItem(gameLogic_.CurrentPlayerCharacter.Actor.id, itemId);
		}

		[JsTreeMethod("actorHasItem")]
		public bool ActorHasItem(int actorId, int itemId) {
			try {
				return gameLogic_.GetPlayerCharacter(actorId).HasItem(itemId);
			}
			catch (Exception exception) {
				Log.Warning("Unable to check item [{0}] availability in actor [{1}] inventory:\n{2}", itemId, actorId, exception.FullMessage());
				return false;
			}
		}

		[JsTreeMethod("platform")]
		public bool Platform(string platform) {
			try
			{
				// Both sides are upper-cased, so the match ignores case; a null argument throws
				// inside the try and yields false.
				return TalriTec.Utils.PlatformUtility.GetPlatformName().ToUpperInvariant() == platform.ToUpperInvariant();
			}
			catch (Exception ex)
			{
				Log.Error("Error getting platform:{0}\n", ex.FullMessage());
				return false;
			}
		}

		[JsTreeMethod("clientVersion")]
		public bool ClientVersion(string version) {
			try {
				return MhlUtils.Version.ToUpperInvariant() == version.ToUpperInvariant();
			}
			catch (Exception ex) {
				Log.Error("Error getting client version:{0}\n", ex.FullMessage());
				return false;
			}
		}

		[JsTreeMethod("deviceModel")]
		public bool DeviceModel(string modelName) {
			try {
				// Unlike platform and clientVersion, this comparison is case-sensitive.
				return SystemInfo.deviceModel == modelName;
			}
			catch (Exception ex) {
				Log.Error("Error getting device name:{0}\n", ex.FullMessage());
				return false;
			}
		}

		[JsTreeMethod("objectActive")]
		public bool IsRoomObjectActive(int roomVisualId) {
			try {
				IsometricObjectData worldObject;
				RoomVisuals roomVisual = null;
				persistence_.Data.WorldObjects.TryGetValue(roomVisualId, out worldObject);
				context_.roomVisuals.TryGetValue(roomVisualId, out roomVisual);
				// An id known to neither the saved world data nor the room visuals table is
				// treated as inactive.
				if (worldObject == null && roomVisual == null)
					return false;

				var visible = true;
				// A visibility condition, when set, overrides the hidden flag; hidden is consulted
				// only when there is no condition and no saved world object.
				if (roomVisual != null && roomVisual.visibilityCondition.IsSet)
					visible = roomVisual.visibilityCondition.Value.Invoke<bool>().Value;
				else if (worldObject == null)
						visible = ! roomVisual.hidden;

				// Example: a saved object that is not disabled and has a visual without a
				// condition gives true, whatever hidden says; a visual alone with hidden set gives
				// false.
				return worldObject == null? visible: ! worldObject.Disabled && visible;
			}
			catch (Exception exception) {
				Log.Error("Unable to check room [{0}] visibility:\n{1}", roomVisualId, exception.FullMessage());
				return false;
			}
		}

		[JsTreeMethod("playerActor")]
		public bool PlayerActor(int actorId) {
			var res = false;
			Exceptions.TryFilterCatch(()=> {
				// res stays false if the filtered exception is caught.
				res = gameLogic_.CurrentPlayerCharacter.Actor.id == actorId;
			}, Exceptions.NotFatal, exception => {
				Log.Error("unable to check player actor:\n{0}", exception.FullMessage());
			});
			return res;
		}
	}
}
