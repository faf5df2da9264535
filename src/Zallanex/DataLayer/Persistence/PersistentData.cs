/*
 * Root of the saved game state: it holds scalar settings, room and map position, and keyed maps of
 * per-entity records. The constructor only stores the owner, so every collection and MapData start
 * null. MigrateIfNeeded creates the ones still null after loading, and it has to run before the
 * Get* helpers, which index those maps directly. The Get* helpers look up a record by id and
 * create and store a default record when none exists. Only GetPlayerData marks the owner dirty
 * when it creates one. RoomId and MapId are kept mutually exclusive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TalriTec.Collections;
using TalriTec.Collections.Persistence;
using Interlace.Amf;
using UnityEngine;
using TalriTec.FancyAmf;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Exceptions = System.Exceptions;
using Log = System.Log;
using TimeUtils = TalriTec.Utils.TimeUtils;
using Zallanex.Services;

namespace Zallanex.DataLayer.Persistence
{
    [Serializable]
    public class PersistentData
    {
        [NonSerialized]
        [AmfNotMapped]
        private IPersistenceService owner_;

        [NonSerialized]
        [AmfNotMapped]
        private MhlAmfTestDataContext context_;

        int lastRoomId_;
        int roomId_;
        int mapId_;

        /// <summary>
        /// Owner must be set for GetPlayerData, which calls Owner.Dirty().
        /// </summary>
        public PersistentData(IPersistenceService owner)
        {
            Owner = owner;
        }

        // Выполняется после десериализации данных. Если мигрировать нечего - метод бездействует.
        /// <summary>
        /// Перед началом игры необходимо осуществить миграцию игровых данных между разными версиями игры, возможны следующие варианты:
        /// 
        ///     - из-за потерь в проводимых при разработке экспериментах у клиента инициализированы не все поля, нужно привести игровые данные к определённому формату;
        ///     - на этапе разработки формат данных может поменяться;
        ///     - изменения, внесённые в mxmldump для добавления/удаления/изменения объектов данных;
        ///     - прочие неопределённые случаи.
        ///     
        /// Для предотвращения подобных прецедентов можно использовать этот метод, однако не стоит забывать про производительность.
        /// </summary>
        public void MigrateIfNeeded() 
        {
            // Lists only the public properties of this instance.
            var properties = TypeDescriptor.GetProperties(this);

            foreach (PropertyDescriptor p in properties)
            {
                Type t = p.PropertyType;
                // Skips structs, interfaces and types without a public parameterless constructor.
                // For example, string SupportId stays null, while a null List<int>
                // IncomingDialogsQueue becomes an empty list.
                if (t.IsValueType || t.GetConstructor(Type.EmptyTypes) == null)
                    continue;

                // Existing values are left alone, so running this twice changes nothing the second
                // time. If Context passes the check above, reading it here runs its lazy getter.
                if (p.GetValue(this) == null)
                {
                    Log.Info("PeristentData {0} ({1}) was null, creating new instance", p.Name, p.PropertyType.Name);
                    object instance = Activator.CreateInstance(p.PropertyType);
                    // Writes through reflection, which reaches the private setters of the
                    // collection properties.
                    GetType().GetProperty(p.Name).SetValue(this, instance, null);
                }
            }
        }

        [AmfNotMapped]
        public MhlAmfTestDataContext Context
        {
            get
            {
                // Resolved on first use and cached for later calls.
                if (context_ == null)
                {
                    context_ = NiftyInsert.Get<MhlAmfTestDataContext>();
                }
                return context_;
            }
        }
        [AmfNotMapped]
        public IPersistenceService Owner 
        { 
            get 
            {
                return owner_; 
            }
            set
            {
                owner_ = value;
            }
        }

        /// <summary>
        /// A room with no saved record counts as available; only a stored record can disable it.
        /// </summary>
        public bool isRoomAvailable(int roomId)
        {
            if (!RoomsData.ContainsKey(roomId))
                return true;
            else
                return RoomsData[roomId].Enabled;
        }

        public QuestData GetQuestData(int questId)
        {
            QuestData data;

            // A missing quest gets a new default record, which is stored so later calls return the
            // same object.
            if (!QuestJournal.ContainsKey(questId))
            {
                data = new QuestData();
                QuestJournal[questId] = data;
            }
            else
            {
                data = QuestJournal[questId];
            }

            return data;
        }

        public PlayerData GetPlayerData(int id)
        {
            PlayerData data;

            if (!PlayersData.ContainsKey(id))
            {
                data = new PlayerData();
                PlayersData[id] = data;
                // The only Get* helper that marks the owner dirty; new quest, work and NPC records
                // are not flagged.
                Owner.Dirty();
            }
            else
            {
                data = PlayersData[id];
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
                data = new NpcData();
                // Any failure while reading the NPC, such as an unknown id or a null Actor, is
                // logged and replaced by a placeholder title.
                try
                {
                    Npcs npc = Context.npcs[npcId];
                    data.Title = string.Format("{0} - actor {1}", npc.title, npc.Actor.title);
                }
                catch (Exception ex)
                {
                    Log.Error("Unable to get npcData for [{0}]:\n {1}", npcId, Exceptions.FullMessage(ex));
                    data.Title = "<UnableToResolveNpcName>:\n";
                }
                // Stored even after a failure, so the title is resolved only once per NPC id.
                NpcsData[npcId] = data;
            }
            else
            {
                data = NpcsData[npcId];
            }

            return data;
        }

        /// <summary>
        /// State of the player in Map.
        /// </summary>
        public MapData MapData { get; private set; }
        
        public int LastRoomId
        {
            get { return lastRoomId_; }
            set { lastRoomId_ = value; }
        }

        /// <summary>
        /// Id of the last Room that player visited.
        /// </summary>
        public int RoomId
        {
            get { return roomId_; }
            // A nonzero room clears the map, and LastRoomId always follows the value written. For
            // example, RoomId = 5 gives mapId_ 0 and LastRoomId 5.
            set
            {
                if (value != 0)
                    mapId_ = 0;

                roomId_ = value; 
                LastRoomId = roomId_;
            }
        }

        /// <summary>
        /// Id of the last Game Map that the player visited.
        /// </summary>
        public int MapId
        {
            get { return mapId_; }
            // A nonzero map clears roomId_ through the field, so LastRoomId is kept. For example,
            // after RoomId = 5 then MapId = 3, RoomId is 0 and LastRoomId is still 5.
            set
            {
                if (value != 0)
                    roomId_ = 0;

                mapId_ = value; 
            }
        }

        public int CurrentPlayerActorId { get; set; }

        /// <summary>
        /// Support Id.
        /// </summary>
        public string SupportId { get; set; }


        /// <summary>
        /// Energy's
        /// </summary>
        public double LastEnergyTickTimestamp { get; set; }
        public float LastEnergyPrecent { get; set; }

        public List<int> IncomingDialogsQueue { get; set; }
        public List<CallsData> IncomingCalls { get; set; }
        /// <summary>
        /// These collections have private setters, so outside code changes their contents rather
        /// than replacing them; MigrateIfNeeded assigns them through reflection.
        /// </summary>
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
        public SerializableDictionary<int, ServerTicket> TicketsData { get; private set; }
        public SerializableDictionary<string, string> CookiesData { get; private set; }
        public List<AmfArray> NetworkData { get; private set; }
        public SerializableDictionary<string, PaymentInfo> PaymentsData { get; private set; }

        public DateTime SaveTime { get; set; }
        public string SaveMessage { get; set; }

        public bool SoundEnabled { get; set; }
        public bool SmhDisabled { get; set; }
        public int SaveGameVersion { get; set; }

        public float ImprisonmentTime { get; set; }
    }
}
