/*
 * Holds a player's saved game state and reads and writes it through ISerializable under fixed
 * string keys, rejecting any save whose version is newer than the current one. Each load path ends
 * in MigrateIfNeeded, which fills null reference-typed properties with fresh instances:
 * deserialization, and copying from PersistentData. Both paths need this because missing keys or
 * old data can leave collections null. After that, the get-or-create accessors add an entry on the
 * first lookup of an id and return the same object on later lookups. RoomId and MapId are kept
 * mutually exclusive, and nested types such as PlayerData and RoomData carry the per-entity state.
 */
using System;
using System.Collections.Generic;
using TalriTec.Collections.Persistence;
using TalriTec.FancyAmf;
using TalriTec.Managers;
using Interlace.Amf;
using System.Runtime.Serialization;

namespace Zallanex.DataLayer.Persistence
{
	[Serializable]
	[AmfObject]
	public class SaveData : ISerializable
	{
		/// <summary>
		/// Highest save format the deserialization constructor accepts: a stored SaveGameVersion of
		/// 1 or 2 loads, and 3 throws.
		/// </summary>
		public static readonly int CurrentSaveVersion = 2;

		public void MigrateIfNeeded()
		{
			// Enumerates every public property, including AmfNotMapped ones like Context, whose
			// getter runs here and so triggers its lazy fetch.
			var propertiesDescriptors = System.ComponentModel.TypeDescriptor.GetProperties(this);
			foreach (System.ComponentModel.PropertyDescriptor propertyDescriptor in propertiesDescriptors)
			{
				var propertyType = propertyDescriptor.PropertyType;
				// Skips value types and any type without a public parameterless constructor, such
				// as string or an interface like the Owner type, because Activator.CreateInstance
				// needs such a constructor.
				if (propertyType.IsValueType || propertyType.GetConstructor(Type.EmptyTypes) == null)
				{
					continue;
				}
				if (propertyDescriptor.GetValue(this) == null)
				{
					Log.Info("SaveData {0} ({1}) was null, creating new instance", propertyDescriptor.Name, propertyDescriptor.PropertyType.Name);
					var defaultValue = Activator.CreateInstance(propertyDescriptor.PropertyType);
					// Sets the value through PropertyInfo because reflection can reach the private
					// setters that most collection properties use.
					GetType().GetProperty(propertyDescriptor.Name).SetValue(this, defaultValue, null);
				}
			}
		}

		[NonSerialized] 
		[AmfNotMapped] 
		private Zallanex.Infrastructure.IPersistenceService owner_;

		[NonSerialized]
		[AmfNotMapped]
		private Zallanex.DataLayer.GeneratedAmf.ZallanexAmfTestDataContext context_;

		[AmfNotMapped]
		public Zallanex.DataLayer.GeneratedAmf.ZallanexAmfTestDataContext Context
		{
			get
			{
				if (context_ == null)
				{
					context_ = Zallanex.Infrastructure.NiftyInsert.Get<Zallanex.DataLayer.GeneratedAmf.ZallanexAmfTestDataContext>();
				}
				return context_;
			}
		}

		/// <summary>
		/// Copies each listed member from the older save and then runs MigrateIfNeeded, so any null
		/// collection in oldSave becomes an empty instance. Owner is not copied and must be set
		/// separately.
		/// </summary>
		public void CopyFromPersistentData(PersistentData oldSave)
		{
			if (oldSave == null)
			{
				Log.Error("Cannot copy data from oldSave that is null");
				return;
			}
			
			BoughtItemsIds = oldSave.BoughtItemsIds;
			CompleteQuests = oldSave.CompleteQuests;
			CookiesData = oldSave.CookiesData;
			CurrentPlayerActorId = oldSave.CurrentPlayerActorId;
			IncomingCalls = oldSave.IncomingCalls;
			LastEnergyPrecent = oldSave.LastEnergyPrecent;
			LastEnergyTickTimestamp = oldSave.LastEnergyTickTimestamp;

			LastRoomId = oldSave.LastRoomId;
			MapData = oldSave.MapData;
			MapId = oldSave.MapId;
			NpcsData = oldSave.NpcsData;
			PaymentsData = oldSave.PaymentsData;
			PlayersData = oldSave.PlayersData;
			PremiumItemsData = oldSave.PremiumItemsData;

			QuestJournal = oldSave.QuestJournal;
			RepeatableQuests = oldSave.RepeatableQuests;
			RoomId = oldSave.RoomId;
			RoomsData = oldSave.RoomsData;
			// SmhDisabled is reset to false rather than taken from oldSave.
			SmhDisabled = false;
			SoundEnabled = oldSave.SoundEnabled;
			StepsData = oldSave.StepsData;
			SupportId = oldSave.SupportId;
			WorksData = oldSave.WorksData;
			WorldObjects = oldSave.WorldObjects;

			MigrateIfNeeded();
		}

		/// <summary>
		/// Debug property that show whether admin console is available/
		/// </summary>
		public bool AdminModeEnabled { get; set; }				//-V112

		[AmfNotMapped]
		public Zallanex.Infrastructure.IPersistenceService Owner
		{
			get { return owner_; }
			set { owner_ = value; }
		}

		public SaveData()
		{
			
		}

		/// <summary>
		/// Only this constructor sets Owner and turns sound on; the parameterless and
		/// deserialization constructors leave Owner null and SoundEnabled at its loaded or default
		/// value.
		/// </summary>
		public SaveData(Zallanex.Infrastructure.IPersistenceService owner)
		{
			Owner = owner;
			SoundEnabled = true;
		}		

		/// <summary>
		/// A room with no entry in RoomsData counts as available; only an entry with Enabled false
		/// makes it unavailable.
		/// </summary>
		public bool isRoomAvailable(int roomId)
		{
			if (!RoomsData.ContainsKey(roomId))
			{
				return true;
			}
			return RoomsData[roomId].Enabled;
		}
		
		/// <summary>
		/// Get-or-create: the first call for a questId stores a new QuestData, so later calls
		/// return that same instance. Its ActiveTriggers starts null.
		/// </summary>
		public QuestData GetQuestData(int questId)
		{
			QuestData questData;
			if (!QuestJournal.ContainsKey(questId))
			{
				questData = new QuestData();
				QuestJournal[questId] = questData;
			}
			else
			{
				questData = QuestJournal[questId];
			}

			return questData;
		}

		/// <summary>
		/// Unlike the other accessors, creating a new entry here calls Owner.Dirty(), so Owner must
		/// be assigned. After deserialization it is null until set.
		/// </summary>
		public PlayerData GetPlayerData(int id)
		{
			PlayerData data;
			if (!PlayersData.ContainsKey(id))
			{
				data = new PlayerData();
				PlayersData[id] = data;
				Owner.Dirty();
			}
			else
			{
				data = PlayersData[id];
			}

			return data;
		}

		/// <summary>
		/// Same get-or-create rule as GetQuestData, done with one TryGetValue lookup instead of
		/// ContainsKey and an indexer.
		/// </summary>
		public IsometricObjectData GetWorldObject(int objectId)
		{
			IsometricObjectData data;
			if (!WorldObjects.TryGetValue(objectId, out data))
			{
				data = new IsometricObjectData();
				WorldObjects[objectId] = data;
			}

			return data;
		}

		public WorkData GetWorkData(int workId)
		{
			WorkData data;
			if (!WorksData.ContainsKey(workId))
			{
				data = new WorkData();
				WorksData[workId] = data;
			}
			else
			{
				data = WorksData[workId];
			}

			return data;
		}

		public NpcData GetNpcData(int npcId)
		{
			NpcData data;
			if (!NpcsData.ContainsKey(npcId))
			{
				// The new entry's Title is built from the context's npc record and its actor, for
				// example "Guard - actor Soldier".
				data = new NpcData();				
				try
				{
					var npc = Context.npcs[npcId];
					data.Title = string.Format("{0} - actor {1}", npc.title, npc.Actor.title);
				}
				catch (Exception e)
				{
					Log.Error("Unable to get npcData for [{0}]:\n {1}", npcId, e.FullMessage());
					data.Title = "<UnableToResolveNpcName>:\n";
				}
				NpcsData[npcId] = data;
			}
			else
			{
				data = NpcsData[npcId];
			}

			return data;
		}


		/// <summary>
		/// Settings container for geo map panel
		/// </summary>
		public MapData MapData { get; private set; }

		#region ISerializable Members
		
		// We have to use string constructor for backward compatibility
		// After you add custom constructor you can't use automatic serialization anymore
		// Have to do this in serialization routine.

		// This constructor is called during deserialization. Cannot be private cose it's designed to be overriden in derived classes.
		protected SaveData(SerializationInfo info, StreamingContext context)
		{
			Log.Info("Serialization constructor");
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			Log.Info("PersistentData::GetObjectData() - loading started");

			int saveGameVersion;
			if (!info.TryLoadMember("SaveGameVersion", out saveGameVersion))
			{
				throw new SerializationException("Unable to deseralize game version");
			}

			SaveGameVersion = saveGameVersion;

			if (SaveGameVersion > CurrentSaveVersion)
			{
				throw new SerializationException(string.Format("Save game version is unsupported, save game file version is [{0}], supported version is [{1}]", SaveGameVersion, CurrentSaveVersion));
			}

			DateTime saveTime;
			if (info.TryLoadMember("SaveTime", out saveTime))
				SaveTime = saveTime;

			string saveMessage;
			if (info.TryLoadMember("SaveMessage", out saveMessage))
				SaveMessage = saveMessage;

			string clientVersion;
			if (info.TryLoadMember("ClientVersion", out clientVersion))
				ClientVersion = clientVersion;

			bool smhDisabled;
			if (info.TryLoadMember("SmhDisabled", out smhDisabled))
				SmhDisabled = smhDisabled;

			var mapData = MapData;
			if (info.TryLoadMember("MapData", out mapData))
				MapData = mapData;

			int lastRoomId;
			if (info.TryLoadMember("LastRoomId", out lastRoomId))
				LastRoomId = lastRoomId;

			// The order matters here because the RoomId and MapId setters have side effects. A
			// nonzero RoomId overwrites the LastRoomId loaded just above and zeroes the map. A
			// nonzero MapId loaded after it then zeroes the room. For example, RoomId 5 with MapId
			// 0 ends with RoomId 5 and LastRoomId 5.
			int roomId;
			if (info.TryLoadMember("RoomId", out roomId))
				RoomId = roomId;

			int mapId;
			if (info.TryLoadMember("MapId", out mapId))
				MapId = mapId;

			int playerId;
			if (info.TryLoadMember("CurrentPlayerActorId", out playerId))
				CurrentPlayerActorId = playerId;

			string supportId;
			if (info.TryLoadMember("SupportId", out supportId))
				SupportId = supportId;

			double tickTimestamp;
			if (info.TryLoadMember("LastEnergyTickTimestamp", out tickTimestamp))
				LastEnergyTickTimestamp = tickTimestamp;

			float lastEnergyPrecent;
			if (info.TryLoadMember("LastEnergyPrecent", out lastEnergyPrecent))
				LastEnergyPrecent = lastEnergyPrecent;

			Log.Info("Before Incoming calls {0}");
			List<CallsData> incomingCalls = IncomingCalls;
			if (info.TryLoadMember("IncomingCalls", out incomingCalls))
				IncomingCalls = incomingCalls;
			Log.Info("Incoming calls {0}", IncomingCalls == null ? 999 : IncomingCalls.Count);

			SerializableHashset<int> boughtItemsIds = BoughtItemsIds;
			if (info.TryLoadMember("BoughtItemsIds", out boughtItemsIds))
				BoughtItemsIds = boughtItemsIds;

			SerializableDictionary<int, IsometricObjectData> worldObjects = WorldObjects;
			if (info.TryLoadMember("WorldObjects", out worldObjects))
				WorldObjects = worldObjects;

			SerializableDictionary<int, QuestData> questJournal = QuestJournal;
			if (info.TryLoadMember("QuestJournal", out questJournal))
				QuestJournal = questJournal;

			SerializableHashset<int> completeQuests = CompleteQuests;
			if (info.TryLoadMember("CompleteQuests", out completeQuests))
				CompleteQuests = completeQuests;

			SerializableDictionary<int, QuestCooldownData> repeatableQuests = RepeatableQuests;
			if (info.TryLoadMember("RepeatableQuests", out repeatableQuests))
				RepeatableQuests = repeatableQuests;

			SerializableDictionary<int, PlayerData> playersData = PlayersData;
			if (info.TryLoadMember("PlayersData", out playersData))
				PlayersData = playersData;

			SerializableDictionary<int, RoomData> roomsData = RoomsData;
			if (info.TryLoadMember("RoomsData", out roomsData))
				RoomsData = roomsData;

			SerializableDictionary<int, WorkData> worksData = WorksData;
			if (info.TryLoadMember("WorksData", out worksData))
				WorksData = worksData;

			SerializableDictionary<int, NpcData> npcsData = NpcsData;
			if (info.TryLoadMember("NpcsData", out npcsData))
				NpcsData = npcsData;

			SerializableDictionary<int, bool> badgesData = PremiumItemsData;
			if (info.TryLoadMember("PremiumItemsData", out badgesData))
				PremiumItemsData = badgesData;

			SerializableDictionary<int, bool> stepsData = StepsData;
			if (info.TryLoadMember("StepsData", out stepsData))
				StepsData = stepsData;

			SerializableDictionary<string, string> cookiesData = CookiesData;
			if (info.TryLoadMember("CookiesData", out cookiesData))
				CookiesData = cookiesData;
			
			List<AmfArray> networkData = NetworkData;
			if (info.TryLoadMember("NetworkData", out networkData))
				NetworkData = networkData;

			SerializableDictionary<string, Zallanex.Services.PaymentInfo> paymentsData = PaymentsData;

			if (info.TryLoadMember("PaymentsData", out paymentsData))
				PaymentsData = paymentsData;

			bool soundEnabled = SoundEnabled;
			if (info.TryLoadMember("SoundEnabled", out soundEnabled))
				SoundEnabled = soundEnabled;

			var imprisonmentTime = ImprisonmentTime;
			if (info.TryLoadMember("ImprisonmentTime", out imprisonmentTime))
				ImprisonmentTime = imprisonmentTime;

			var invokeClientUpdateImpact = InvokeClientUpdateImpact;
			if (info.TryLoadMember("InvokeClientUpdateImpact", out invokeClientUpdateImpact))
				InvokeClientUpdateImpact = invokeClientUpdateImpact;

			var invokeContentUpdateImpact = InvokeContentUpdateImpact;
			if (info.TryLoadMember("InvokeContentUpdateImpact", out invokeContentUpdateImpact))
				InvokeContentUpdateImpact = invokeContentUpdateImpact;

			// Runs last so that collections whose keys were absent from an older save become empty
			// instances instead of staying null.
			MigrateIfNeeded();

			Log.Info("PersistentData::GetObjectData() - loading complete");
		}

		/// <summary>
		/// Key names must match the deserialization constructor exactly, or the value is silently
		/// skipped on load. Properties without a key here, such as Expenses, ServerTickets,
		/// ImprisonmentReason and AdminModeEnabled, hold only their defaults after a save and
		/// reload. SaveGameVersion is written as the property currently holds it.
		/// </summary>
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException("info");
			}

			info.AddValue("SaveGameVersion", SaveGameVersion);
			info.AddValue("SaveTime", SaveTime);
			info.AddValue("SaveMessage", SaveMessage);
			info.AddValue("ClientVersion", ClientVersion);
			info.AddValue("SmhDisabled", SmhDisabled);
			info.AddValueHelper("MapData", MapData);
			info.AddValue("LastRoomId", LastRoomId);
			info.AddValue("RoomId", RoomId);
			info.AddValue("MapId", MapId);
			info.AddValue("CurrentPlayerActorId", CurrentPlayerActorId);
			info.AddValue("SupportId", SupportId);
			info.AddValue("LastEnergyTickTimestamp", LastEnergyTickTimestamp);
			info.AddValue("LastEnergyPrecent", LastEnergyPrecent);
			info.AddValueHelper("IncomingCalls", IncomingCalls);
			info.AddValueHelper("BoughtItemsIds", BoughtItemsIds);
			info.AddValueHelper("WorldObjects", WorldObjects);
			info.AddValueHelper("QuestJournal", QuestJournal);
			info.AddValueHelper("CompleteQuests", CompleteQuests);
			info.AddValueHelper("RepeatableQuests", RepeatableQuests);
			info.AddValueHelper("PlayersData", PlayersData);
			info.AddValueHelper("RoomsData", RoomsData);
			info.AddValueHelper("WorksData", WorksData);
			info.AddValueHelper("NpcsData", NpcsData);
			info.AddValueHelper("PremiumItemsData", PremiumItemsData);
			info.AddValueHelper("StepsData", StepsData);
			info.AddValueHelper("CookiesData", CookiesData);
			info.AddValueHelper("NetworkData", NetworkData);
			info.AddValueHelper("PaymentsData", PaymentsData);
			info.AddValue("SoundEnabled", SoundEnabled);
			info.AddValue("ImprisonmentTime", ImprisonmentTime);
			info.AddValue("InvokeClientUpdateImpact", InvokeClientUpdateImpact);
			info.AddValue("InvokeContentUpdateImpact", InvokeContentUpdateImpact);

			Log.Info("PersistentData::GetObjectData() - saving complete");
		}

		/// <summary>
		/// Stamps the entry with the current time and appends it to the per-statCode list, creating
		/// the list on first use. Expenses must already be non-null.
		/// </summary>
		public void SaveExpense(string statCode, SpentData data)
		{
			data.timestamp = TalriTec.Utils.TimeUtils.GetCurrentTimestamp();
			SpentsData expense;

			if (!Expenses.TryGetValue(statCode, out expense))
			{
				expense = new SpentsData();
				expense.spents = new List<SpentData>();
				Expenses[statCode] = expense;
			}
			expense.spents.Add(data);
			// Caps each list at 100 entries: the 101st add removes index 0, the oldest entry,
			// leaving the newest 100.
			if (expense.spents.Count > 100)
				expense.spents.RemoveAt(0);
		}

		public int LastRoomId 
		{
			get
			{
				return lastRoomId_;
			}
			set
			{
				lastRoomId_ = value;
			}
		}

		private int lastRoomId_;

		public string AdminkaUrl { get; set; }

		public int RoomId
		{
			get
			{
				return roomId_;
			}
			// A nonzero room clears the map and is remembered as LastRoomId. Setting 0 changes
			// neither MapId nor LastRoomId.
			set
			{
				roomId_ = value;
				if (roomId_ != 0)
				{
					mapId_ = 0;
					LastRoomId = roomId_;
				}
			}
		}

		private int roomId_;


		public int MapId
		{
			get
			{
				return mapId_;
			}
			// A nonzero map clears roomId_ directly and bypasses the RoomId setter, so LastRoomId
			// keeps the room that was left. For example, RoomId 5 then MapId 3 gives RoomId 0,
			// MapId 3 and LastRoomId 5.
			set
			{
				mapId_ = value;
				if (mapId_ != 0)
				{
					roomId_ = 0;
				}
			}
		}

		private int mapId_;

		public int CurrentPlayerActorId { get; set; }		//-V112

		/// <summary>
		/// Data of support connection
		/// </summary>
		public string SupportId { get; set; }		//-V112

		public double LastEnergyTickTimestamp { get; set; }

		public float LastEnergyPrecent { get; set; }

		public List<CallsData> IncomingCalls { get; set; }

		public List<DialogData> CurrentDialogsQueue { get; set; }

		public SerializableHashset<int> BoughtItemsIds { get; private set; }

		public SerializableDictionary<int, IsometricObjectData> WorldObjects { get; private set; }

		public SerializableDictionary<int, QuestData> QuestJournal { get; private set; }

		public SerializableDictionary<int, QuestCooldownData> RepeatableQuests { get; private set; }

		public SerializableHashset<int> CompleteQuests { get; private set; }

		public SerializableDictionary<int, PlayerData> PlayersData { get; private set; }

		public SerializableDictionary<int, RoomData> RoomsData { get; private set; }

		public SerializableDictionary<int, WorkData> WorksData { get; private set; }

		public SerializableDictionary<int, NpcData> NpcsData { get; private set; }

		public SerializableDictionary<int, bool> PremiumItemsData { get; private set; }

		public SerializableDictionary<int, bool> StepsData { get; private set; }

		public SerializableDictionary<int, Zallanex.Models.ServerTicket> ServerTickets { get; private set; }

		public SerializableDictionary<string, string> CookiesData { get; private set; }

		public List<AmfArray> NetworkData { get; private set; }

		public SerializableDictionary<string, Zallanex.Services.PaymentInfo> PaymentsData { get; private set; }

		public Dictionary<string, SpentsData> Expenses { get; private set; }

		/// <summary>
		/// Gets and sets the SaveTime field
		/// </summary>
		public DateTime SaveTime { get; set; }

		/// <summary>
		/// Gets and sets the SaveMessage field
		/// </summary>
		public string SaveMessage { get; set; }

		/// <summary>
		/// Gets and sets the SoundEnabled field
		/// </summary>
		public bool SoundEnabled { get; set; }

		public bool SmhDisabled { get; set; }

		/// <summary>
		/// Gets and sets the version of game save format
		/// </summary>
		public int SaveGameVersion { get; set; }

		/// <summary>
		/// Gets and sets the ClientVersion field used prior to save
		/// </summary>
		public string ClientVersion { get; set; }

		public float ImprisonmentTime { get; set; }

		public int ImprisonmentReason { get; set; }

		public bool InvokeClientUpdateImpact { get; set; }

		public bool InvokeContentUpdateImpact { get; set; }

		#endregion
	}
	
	[Serializable]
	[AmfObject]
	public class PlayerData
	{
		/// <summary>
		/// Creates all four collections up front, so a PlayerData is always usable without
		/// MigrateIfNeeded.
		/// </summary>
		public PlayerData()
		{
			StatisticValues = new SerializableDictionary<string, double>();
			ActiveBuffs = new SerializableDictionary<int, BuffData>();
			ItemsInInventory = new SerializableDictionary<int, ItemData>();
			EquipedItems = new SerializableHashset<int>();
		}

		/// <summary>
		/// The first add of an id stores a new ItemData for it. Each further add of the same id
		/// only increments that entry's StackSize, so there is one entry per item id.
		/// </summary>
		public void AddItemToInventory(int id)
		{
			if (!ItemsInInventory.ContainsKey(id))
			{
				ItemsInInventory[id] = new ItemData(id);
			}
			else
			{
				ItemsInInventory[id].StackSize++;
			}
		}

		/// <summary>
		/// Checks the inventory only; an id that is in EquipedItems but not in ItemsInInventory
		/// returns false.
		/// </summary>
		public bool HasItem(int id)
		{
			return ItemsInInventory.ContainsKey(id);
		}

		public bool IsItemEquipped(int id)
		{
			return EquipedItems.Contains(id);
		}

		public SerializableDictionary<string, double> StatisticValues { get; private set; }

		public SerializableDictionary<int, BuffData> ActiveBuffs { get; private set; }

		public SerializableDictionary<int, ItemData> ItemsInInventory { get; private set; }

		public SerializableHashset<int> EquipedItems { get; private set; }
	}

	[Serializable]
	[AmfObject]
	public class QuestData
	{
		public QuestData()
		{
		}

		public double Timestamp { get; set; }

		public int CompleteObjectives { get; set; }

		public SerializableDictionary<string, TriggerData> ActiveTriggers { get; set; }

		public bool PlayerClickedQuest { get; set; }

		public int QuestState { get; set; }

		public double EndQuestUnixTime { get; set; }
	}

	[AmfObject]
	public class TriggerData
	{
		public TriggerData()
		{
		}

		public string triggerFunction { get; set; }

		public int TargetValue { get; set; }

		public int CurrentValue { get; set; }
	}

	[Serializable]
	[AmfObject]
	public class QuestCooldownData
	{
		public QuestCooldownData()
		{
		}

		public int EndCooldownUnixtime { get; set; }
	}

	[Serializable]
	[AmfObject]
	public class WorkData
	{
		public WorkData()
		{
		}


		public double CompletionTime { get; set; }

		public int CompleteStages { get; set; }

		public bool Disabled { get; set; }

		public bool CooldownDisabled { get; set; }

		public int WorkState { get; set; }
	}
	
	[Serializable]
	[AmfObject]
	public class RoomData
	{
		public int RoomId;
		/// <summary>
		/// Rooms start enabled, which matches isRoomAvailable treating unknown rooms as available.
		/// The field is set directly so that construction publishes no event.
		/// </summary>
		public RoomData()
		{
			enabled_ = true;
		}

		/// <summary>
		/// Not mapped for AMF; the position persists through the PlayerPosX and PlayerPosY floats
		/// that this property reads and writes.
		/// </summary>
		[AmfNotMapped]
		public UnityEngine.Vector2 PlayerPosition
		{
			get
			{
				return new UnityEngine.Vector2(PlayerPosX, PlayerPosY);
			}
			set
			{
				PlayerPosX = value.x;
				PlayerPosY = value.y;
			}
		}

		public float PlayerPosX { get; set; }

		public float PlayerPosY { get; set; }

		private bool enabled_;
		public bool Enabled
		{
			get
			{
				return enabled_;
			}
			// Every assignment publishes a RoomEnabledEvent carrying this RoomId, even when the
			// value is unchanged. It does so only if the aggregator returns an event.
			set
			{
				enabled_ = value;
				var evt = Zallanex.Infrastructure.NiftyInsert.Get<TalriTec.EventModel.IEventAggregator>().GetEvent<Zallanex.Events.RoomEnabledEvent>();
				if (evt != null) evt.Publish(new Zallanex.Events.RoomEnabledEventArgs() { RoomId = RoomId, Enabled = enabled_ });
			}
		}
	}
}
