/*
 * Holds one settings record read from an AMF associative array. The constructor calls Deserialize,
 * which visits keys in field order: id, the onInitialize tree method, a run of ints and doubles,
 * six strings, three flags and the bankAllowedItemTypes table. Every key is optional: ints and
 * doubles stay 0, flags stay false, strings become empty and the table stays null. Only
 * onInitialize is guarded, so its failure is logged with the id and reading goes on, while any
 * other bad value throws out of the constructor.
 */
using System;
using Interlace.Amf;
using TalriTec.FancyAmf;
using System.Collections.Generic;

namespace Zallanex.DataLayer.GeneratedAmf
{
	public class GameSettings
	{
		public int id;
		/// <summary>
		/// Keeps its default when the key is absent or when parsing it throws.
		/// </summary>
		public Optional<JsTreeMethod> onInitialize;
		public int playerCharacterHockey;
		public int playerCharacter;
		public double playerCharacterSpeed;
		public double playerCharacterSpeedBase;
		public int playerDate;
		public int currentMapId;
		public double quizMinigameCloseTime;
		public int sprain;
		public int dislocation;
		public int fracture;
		public int mapAppId;
		public int shopAppId;
		/// <summary>
		/// minimumIdleTime and maximumIdleTime are read separately, and nothing checks that the
		/// minimum is not above the maximum.
		/// </summary>
		public int minimumIdleTime;
		public int maximumIdleTime;
		public string serviceTitle;
		public string prisonTitle;
		public string privateTitle;
		public string serviceConditions;
		public string privatePolicy;
		public string loadingMusic;
		public bool banTimerCheater;
		public bool banArtMoneyCheater;
		public bool banFraud;
		public Dictionary<string, int> bankAllowedItemTypes;

		public GameSettings(AmfArray amf)
		{
			Deserialize(amf);
		}

		public string DisplayName
		{
			get
			{
				// There is no title, so the label is just the id, e.g. "[1]".
				return string.Format("[{0}]", id);
			}
		}

		private void Deserialize(AmfArray amf)
		{
			object value;
			// Read first so the onInitialize error log can include it.
			if (amf.AssociativeElements.TryGetValue("id", out value))
			{
				this.id = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("onInitialize", out value))
			{
				// Wrapped so that a malformed tree method only writes an ERROR record, and the 24
				// keys after it are still read.
				try
				{
					this.onInitialize = FancyAmf.DeserializeJsTreeMethod((AmfArray)value);
				}
				catch (Exception e)
				{
					Logger.AddRecord("[" + this.id + "] GameSettings.onInitialize: " + e.Message, Logger.LoggerLevel.ERROR);
				}
			}
			if (amf.AssociativeElements.TryGetValue("playerCharacterHockey", out value))
			{
				this.playerCharacterHockey = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("playerCharacter", out value))
			{
				this.playerCharacter = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("playerCharacterSpeed", out value))
			{
				this.playerCharacterSpeed = Convert.ToDouble(value);
			}
			if (amf.AssociativeElements.TryGetValue("playerCharacterSpeedBase", out value))
			{
				this.playerCharacterSpeedBase = Convert.ToDouble(value);
			}
			if (amf.AssociativeElements.TryGetValue("playerDate", out value))
			{
				this.playerDate = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("currentMapId", out value))
			{
				this.currentMapId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("quizMinigameCloseTime", out value))
			{
				this.quizMinigameCloseTime = Convert.ToDouble(value);
			}
			if (amf.AssociativeElements.TryGetValue("sprain", out value))
			{
				this.sprain = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("dislocation", out value))
			{
				this.dislocation = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("fracture", out value))
			{
				this.fracture = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("mapAppId", out value))
			{
				this.mapAppId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("shopAppId", out value))
			{
				this.shopAppId = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("minimumIdleTime", out value))
			{
				this.minimumIdleTime = Convert.ToInt32(value);
			}
			if (amf.AssociativeElements.TryGetValue("maximumIdleTime", out value))
			{
				this.maximumIdleTime = Convert.ToInt32(value);
			}
			// Each of the six string settings falls back to string.Empty, so callers can test
			// Length without a null check.
			if (amf.AssociativeElements.TryGetValue("serviceTitle", out value))
			{
				this.serviceTitle = Convert.ToString(value);
			}
			else
			{
				this.serviceTitle = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("prisonTitle", out value))
			{
				this.prisonTitle = Convert.ToString(value);
			}
			else
			{
				this.prisonTitle = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("privateTitle", out value))
			{
				this.privateTitle = Convert.ToString(value);
			}
			else
			{
				this.privateTitle = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("serviceConditions", out value))
			{
				this.serviceConditions = Convert.ToString(value);
			}
			else
			{
				this.serviceConditions = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("privatePolicy", out value))
			{
				this.privatePolicy = Convert.ToString(value);
			}
			else
			{
				this.privatePolicy = string.Empty;
			}
			if (amf.AssociativeElements.TryGetValue("loadingMusic", out value))
			{
				this.loadingMusic = Convert.ToString(value);
			}
			else
			{
				this.loadingMusic = string.Empty;
			}
			// Convert.ToBoolean maps a number to true when it is non-zero; a missing key leaves
			// false.
			if (amf.AssociativeElements.TryGetValue("banTimerCheater", out value))
			{
				this.banTimerCheater = Convert.ToBoolean(value);
			}
			if (amf.AssociativeElements.TryGetValue("banArtMoneyCheater", out value))
			{
				this.banArtMoneyCheater = Convert.ToBoolean(value);
			}
			if (amf.AssociativeElements.TryGetValue("banFraud", out value))
			{
				this.banFraud = Convert.ToBoolean(value);
			}
			if (amf.AssociativeElements.TryGetValue("bankAllowedItemTypes", out value))
			{
				// Unlike the strings, this table has no fallback: it is null if the key is absent,
				// and a non-array value throws InvalidCastException.
				this.bankAllowedItemTypes = FancyAmf.DeserializeDictionary<string, int>(new Dictionary<string, int>(), (AmfArray)value);
			}
		}
	}
}
