/*
 * Loads, migrates and saves the player's game data under Unity's persistent data folder. On
 * construction it first tries to migrate one of two older encrypted BinaryFormatter save files
 * into a SaveData. If neither migration runs, it reads the current AMF save or starts a new game.
 * Saving stamps Data and turns it into an AmfArray on the caller's thread. A background task then
 * writes the file and its metadata and posts an upload command, while SaveCompleteEvent tracks
 * whether a save is in flight. Update triggers a flush once the data is dirty and the interval
 * since the last flush has passed.
 */
using Zallanex.Infrastructure;
using System;
using System.Diagnostics;
using System.IO;
using Zallanex.Models;
using Zallanex.Services;
using UnityEngine;
using System.Security.Cryptography;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Infrastructure;
using Interlace.Amf;
using System.Threading;
using Ionic.Zlib;
using TalriTec.Collections.Persistence;
using TalriTec.FancyAmf;
using TalriTec.Threading;
namespace Zallanex.DataLayer.Persistence
{
    public class PersistenceService : IPersistenceService
    {
        /// <summary>
        /// Both the constructor and BackgroundSave_ create this folder if it is missing, so a save
        /// never fails because the folder was deleted while the game was running.
        /// </summary>
        public static readonly string SavegameFolder = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, @"saves");
        public static readonly string ValidationFolder = System.IO.Path.Combine(Application.persistentDataPath, @"CheckSaves");

        /// <summary>
        /// Oldest format, read only by Migrate12 as an encrypted BinaryFormatter PersistentData and
        /// then converted into SaveData.
        /// </summary>
        public static readonly string VeryOldSaveFileName = @"mhl.savegame";
        /// <summary>
        /// The migrated original is copied here with overwrite and then deleted, so only the last
        /// migrated file is kept.
        /// </summary>
        public static readonly string Migration12BackupFileName = @"mhl.backup12";
        public static readonly string Migration2ABackupFileName = @"mhl.backup2a";

        /// <summary>
        /// Encrypted BinaryFormatter SaveData, read only by Migrate2Amf.
        /// </summary>
        public static readonly string OldSaveFileName = @"mhl.save";
        /// <summary>
        /// Current AMF save name that every migration and the plain start-up path end up pointing
        /// SaveFileName at.
        /// </summary>
        public static readonly string DefaultSaveFileName = @"mhl.game";

        /// <summary>
        /// Holds the Time.time value from the start of the last DoSave_, in seconds; Update
        /// compares it with timeBetweenDirtyChecks_.
        /// </summary>
        private float lastFlush_;
        private float timeBetweenDirtyChecks_;

        private IGameLogic gameLogic_;
        private MhlAmfTestDataContext dataContext_;

        private SaveMetaDataBuilder metaBuilder_;

        private string saveFileName_;
        /// <summary>
        /// Starts signaled. DoSave_ resets it and the background task sets it again, on success or
        /// on error, so waiters block only while a background save is pending.
        /// </summary>
        private ManualResetEvent saveCompleteEvent_ = new ManualResetEvent(true);
        public ManualResetEvent SaveCompleteEvent
        {
            get { return saveCompleteEvent_; }
        }
        // crypt

        private SymmetricAlgorithm cryptoProvider_;

        private readonly byte[] desKey = System.Text.Encoding.ASCII.GetBytes(@"<DESKEY>");
        private readonly byte[] desIV = System.Text.Encoding.ASCII.GetBytes(@"<DES_IV>");

        /// <summary>
        /// DES accepts only 8-byte keys and IVs, so these setters throw if the ASCII byte arrays
        /// have any other length.
        /// </summary>
        private void InitializeCryptography_(){
            DES des = DES.Create();

            des.Key = desKey;
            des.IV = desIV;

            cryptoProvider_ = des;
        }

        /// <summary>
        /// A dirty save is flushed by Update at most once every 60 seconds.
        /// </summary>
        public PersistenceService()
            : this(60.0f)
        {
        }

        /// <summary>
        /// The order matters: cryptography must be ready and the folder must exist before any
        /// migration reads or copies files. When MigratePipeline returns true, Data is already
        /// filled and a flush is posted, so the normal load is skipped. Otherwise, if the default
        /// file is missing, NewGame fills Data and LoadFrom still runs on the same path, falling
        /// back to NewGame again if it cannot read the file.
        /// </summary>
        public PersistenceService(float timeBetweenDirtyChecks) {
            Log.Info("PersistenceService init");
            metaBuilder_ = new SaveMetaDataBuilder();
            // Set before MigratePipeline, whose loads are the only BinaryFormatter use in this
            // class.
            System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
            InitializeCryptography_();

            timeBetweenDirtyChecks_ = timeBetweenDirtyChecks;
            if (!Directory.Exists(SavegameFolder))
            {
                Directory.CreateDirectory(SavegameFolder);
            }
            if (!MigratePipeline())
            {
                Log.Info("not migrated");
                SaveFileName = DefaultSaveFileName;

                if (!File.Exists(SavePath))
                {
                    Log.Info("save does not exists, new game ({0})", SavePath);
                    NewGame();
                }
                else
                {
                    Log.Info("save exists, loading ({0})", SavePath);
                }

                LoadFrom(SavePath);
            }
        }

        /// <summary>
        /// Works on player 0 only. When an "energy" statistic exists, both "energy" and "home" are
        /// removed; if player 0 or "energy" is absent, the data is left as is.
        /// </summary>
        private void MigrateEnergy_(SaveData data){
            double homeEnergy = 0.0;
            double newHome = 0.0;
            if (data.PlayersData.ContainsKey(0)) {
                data.PlayersData[0].StatisticValues.TryGetValue("home", out newHome);
                if (data.PlayersData[0].StatisticValues.TryGetValue("energy", out homeEnergy)) {
                    data.PlayersData[0].StatisticValues.Remove("energy");
                    data.PlayersData[0].StatisticValues.Remove("home");
                }
            }
        }

        /// <summary>
        /// Returns true only when the old file exists and decodes to a non-null SaveData. On a
        /// failed decode Data is left null and the file stays, and the constructor goes on to the
        /// default load.
        /// </summary>
        private bool Migrate2Amf() {
            SerializableDictionary<int, Ticket> set = new SerializableDictionary<int, Ticket>();

            string oldSavePath = Path.Combine(SavegameFolder, OldSaveFileName);
            string backupPath = Path.Combine(SavegameFolder, Migration2ABackupFileName);
            
            if (File.Exists(oldSavePath)){
                Data = LoadFromSaveFile<SaveData>(oldSavePath);
                if (Data == null){
                    return false;
                }
                MigrateEnergy_(Data);
                Data.Owner = this;
                CheckClientVersion_();

                SaveFileName = DefaultSaveFileName;

                // The copy and delete below do not wait for this posted flush.
                Dispatcher.Current.PostTask(() => Flush());
                
                File.Copy(oldSavePath, backupPath, true);
                File.Delete(oldSavePath);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Any exception is logged and turns into false. A broken very old file therefore stays on
        /// disk, and it is tried again on the next construction.
        /// </summary>
        private bool Migrate12()
        {
            string oldSavePath = Path.Combine(SavegameFolder, VeryOldSaveFileName);
            string backupPath = Path.Combine(SavegameFolder, Migration12BackupFileName);

            if (File.Exists(oldSavePath))
            {
                Log.Info("Migrate12:: Starting migration from version 1 to version 2");
                try
                {
                    var oldData = LoadFromSaveFile<PersistentData>(oldSavePath);
                    Log.Info("Migrate12:: converting '{0}'", oldData);

                    Data = new SaveData(this);
                    Data.CopyFromPersistentData(oldData);
                    CheckClientVersion_();
                    SaveFileName = DefaultSaveFileName;

                    Dispatcher.Current.PostTask(() => Flush());

                    // Uploads the untouched original before it is deleted; failures there are
                    // logged inside and do not stop the migration.
                    BackupOldSaveToServer_(oldSavePath);

                    Log.Info("Migrate12:: moving '{0}' to '{1}'", oldSavePath, backupPath);
                    File.Copy(oldSavePath, backupPath, true);
                    File.Delete(oldSavePath);
                    Log.Info("Migrate12:: Complete migration from version 1 to version 2 old save backup - {0}", backupPath);
                    return true;
                }
                catch (Exception e)
                {
                    Log.Error("Migrate12:: Unable to migrate save file: {0}\n{1}", VeryOldSaveFileName, e.FullMessage());
                }
            }
            return false;
        }

        /// <summary>
        /// Resolved from NiftyInsert on first read and cached, and not looked up again once it is
        /// non-null.
        /// </summary>
        private IGameLogic GameLogic
        {
            get
            {
                if(gameLogic_ == null)
                {
                    gameLogic_ = NiftyInsert.Get<IGameLogic>();
                }
                return gameLogic_;
            }
        }

        private MhlAmfTestDataContext DataContext
        {
            get
            {
                if(dataContext_ == null)
                {
                    dataContext_ = NiftyInsert.Get<MhlAmfTestDataContext>();
                }
                return dataContext_;
            }
        }

        /// <summary>
        /// At most one migration runs per construction, and Migrate12 is tried first; true means
        /// Data is populated and a flush is posted.
        /// </summary>
        private bool MigratePipeline()
        {
            if(Migrate12())
            {
                return true;
            }
            if(Migrate2Amf())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reads the raw file bytes, compresses them with LZF, encodes them as Base64 and sends
        /// them under the "backup12" key with no metadata. Sending is posted to the dispatcher
        /// rather than done inline.
        /// </summary>
        private void BackupOldSaveToServer_(string oldSavePath)
        {
            try
            {
                var oldDataBytes = System.IO.File.ReadAllBytes(oldSavePath);
                byte[] compressed = Lzf.LZF.Compress(oldDataBytes);
                string encodedCompressed = System.Convert.ToBase64String(compressed);

                var cmd = new SaveProfileCmd("backup12", encodedCompressed, null);
                Dispatcher.Current.PostTask(() => cmd.Send());
            }
            catch (Exception e)
            {
                Log.Error("Unable to send migration backup [{0}] to server: {1}", oldSavePath, e.FullMessage());
            }
        }

        /// <summary>
        /// The current client version is stamped before CheckClientVersion_, so the saved and
        /// current versions compare equal and InvokeClientUpdateImpact is not set for a fresh game.
        /// </summary>
        public void NewGame()
        {
            Data = new SaveData(this);

            Data.ClientVersion = MhlUtils.GetClientVersion().ToString();

            Data.MigrateIfNeeded();
            CheckClientVersion_();

            Dispatcher.Current.PostTask(() => Flush());
        }

        /// <summary>
        /// Setting the name also recomputes SavePath inside SavegameFolder.
        /// </summary>
        public string SaveFileName
        {
            get
            {
                return saveFileName_;
            }
            private set
            {
                saveFileName_ = value;
                SavePath = System.IO.Path.Combine(SavegameFolder, saveFileName_);
            }
        }
        public string SavePath { get; private set; }

        /// <summary>
        /// Decrypts the file through a CryptoStream and deserializes it with BinaryFormatter, using
        /// a binder that maps saved type versions. Errors while deserializing or casting are logged
        /// and give default(T), which is null for the class types used here. File.Open sits outside
        /// the try, so a missing file throws to the caller.
        /// </summary>
        private T LoadFromSaveFile<T>(string path)
        {
            Log.Info("loading save: pre");
            T savedData = default(T);

            using (FileStream fs = System.IO.File.Open(path, FileMode.Open)){
                using (CryptoStream cs = new CryptoStream(fs, cryptoProvider_.CreateDecryptor(), CryptoStreamMode.Read)){
                    try{
                        Log.Info("loading save: opened");
                        var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                        bf.Binder = new SaveLoad.VersionDeserializationBinder();
                        var o = bf.Deserialize(cs);
                        Log.Info("loading save: deserialized");
                        Log.Info(o.ToString());
                        savedData = (T) o;
                        Log.Info("loading save: casted");
                        Log.Info("Loaded save data : {0}", savedData.ToString());
                    }
                    catch(Exception e){
                        Log.Error("Unable to load oldData:\n{0},\nInner:{1}", e.FullMessage(), e.InnerException.FullMessage());
                    }
                }
            }

            Log.Info("loading save: done");
            return savedData;
        }

        /// <summary>
        /// Reads plain AMF bytes, with no decryption. Any failure, including a null result, falls
        /// back to NewGame, and the flush that NewGame posts writes a fresh game to SavePath.
        /// </summary>
        private void LoadFrom(string path)
        {
            Stopwatch watch = Stopwatch.StartNew();
            if (File.Exists(path)){
                Log.Info("loading save from '{0}'", path);

                try{
                    SaveData newData = FancyAmf.Deserialize<SaveData>(System.IO.File.ReadAllBytes(path));
                    if(newData != null){
                        Data = newData;

                        Data.Owner = this;

                        Data.MigrateIfNeeded();
                        CheckClientVersion_();
                        // The flush is posted so that data upgraded by MigrateIfNeeded or the
                        // client-version check is written back in the current format.
                        Dispatcher.Current.PostTask(Flush);
                    }   
                    else{
                        throw new InvalidOperationException();
                    }
                }   
                catch(Exception e){
                    Log.Error("Unable to load save from {0}:\n{1}", path, e.FullMessage());
                    NewGame();
                }
            }   
            else{
                Log.Error("Unable to load save from {0}\n starting new game", path);
                NewGame();
            }

            TimeSpan elapsed = watch.Elapsed;
            Log.Info("Loaded game data from {0} - loading took - {1} ms", path, elapsed.TotalMilliseconds);
        }

        /// <summary>
        /// Only SavePath changes, not SaveFileName, so later Flush and Update calls keep writing to
        /// this new file.
        /// </summary>
        public void SaveTo(string filename)
        {
            Log.Info("save to '{0}'", filename);

            SavePath = Path.Combine(SavegameFolder, filename);
            DoSave_(SavePath);
        }

        /// <summary>
        /// Runs on a background task under a lock on metaBuilder_, so two saves never share
        /// save.tmp at once. The full bytes go to save.tmp first and are then copied over the
        /// target, so the target is replaced only after a complete write. Metadata goes to the
        /// target path with "meta.amf" appended, so saves/mhl.game gets saves/mhl.gamemeta.amf. The
        /// upload command is posted back to the main dispatcher.
        /// </summary>
        private void BackgroundSave_(AmfArray amfArray, string path)
        {
            Dispatcher.Current.PostBackgroundTask(() => { lock (metaBuilder_) {
                try
                {
                    Stopwatch watch = Stopwatch.StartNew();

                    string tmpName = Path.Combine(SavegameFolder, @"save.tmp");
                    if (!Directory.Exists(SavegameFolder))
                    {
                        Directory.CreateDirectory(SavegameFolder);
                    }
                    byte[] serealized = amfArray.Serealize();
                    AmfArray metaArr = metaBuilder_.BuildMetaData(amfArray);
                    File.WriteAllBytes(tmpName, serealized);
                    File.WriteAllBytes(path + @"meta.amf", metaArr.Serealize());
                    var cmd = CreateSaveCommand_(serealized, metaArr);

                    Dispatcher.Current.PostTask(() => cmd.Send());
                    
                    File.Copy(tmpName, path, true);
                    File.Delete(tmpName);
                    Log.Info("[Save game] - Background save to {0} took - {1} ms", path, watch.Elapsed.TotalMilliseconds);
                    // Signaled on both the success and the error path so that waiters are never
                    // left blocked by a failed write.
                    saveCompleteEvent_.Set();
                }
                catch (Exception e)
                {
                    Log.Error("Unable to save game to {0}:\n{1}", path, e.FullMessage());
                    saveCompleteEvent_.Set();
                }
            }});
        }

        /// <summary>
        /// Data is stamped and turned into an AmfArray on the calling thread, so the background
        /// task works on that array rather than on Data.
        /// </summary>
        private void DoSave_(string path)
        {
            try
            {
                Log.Info("saving to '{0}'", path);

                saveCompleteEvent_.Reset();

                Stopwatch watch = Stopwatch.StartNew();
                
                // Recorded when the save starts, even if a later step fails, which also pushes
                // back Update's next timed flush.
                lastFlush_ = Time.time;
                Data.SaveMessage = "This one is for Pip";
                Data.SaveTime = DateTime.Now;
                Data.SaveGameVersion = SaveData.CurrentSaveVersion;

                watch.Stop();
                Stopwatch watch2 = Stopwatch.StartNew();

                AmfArray amfArray = FancyAmf.SerializeToAmfArray(Data);

                BackgroundSave_(amfArray, path);
            }
            catch (Exception e)
            {
                Log.Error("Unable to save game to {0}:\n{1}", path, e.FullMessage());
            }
        }

        /// <summary>
        /// Same encoding as the migration backup (LZF, then Base64), but sent with an empty key and
        /// with the save metadata attached.
        /// </summary>
        private SaveProfileCmd CreateSaveCommand_(byte[] data, AmfArray meta)
        {
            Log.Info("creating save command");
            Stopwatch watch = Stopwatch.StartNew();
            byte[] compressed = Lzf.LZF.Compress(data);
            string encodedCompressed = System.Convert.ToBase64String(compressed);

            SaveProfileCmd cmd = new SaveProfileCmd(string.Empty, encodedCompressed, meta);
                
            TimeSpan elapsed = watch.Elapsed;
            return cmd;
        }

        /// <summary>
        /// ClientVersion.ParseOrDefault handles a missing or unparsable stored version. Only when
        /// the saved version is older than the running client is the update-impact flag raised and
        /// the stored version bumped; an equal or newer saved version leaves Data unchanged.
        /// </summary>
        private void CheckClientVersion_()
        {
            Log.Info("checking client version");
            ClientVersion currentVersion = MhlUtils.GetClientVersion();
            ClientVersion savedVersion = ClientVersion.ParseOrDefault(Data.ClientVersion);
            if (savedVersion < currentVersion){
                UnityEngine.Debug.Log(string.Format("{0} < {1}", savedVersion, currentVersion));
                Data.InvokeClientUpdateImpact = true;
                Data.ClientVersion = currentVersion.ToString();
            }   
            else{
                UnityEngine.Debug.Log(string.Format("{0} >= {1}", savedVersion, currentVersion));
            }
        }

        public void Flush()
        {
            Log.Info("flushing save");
            DoSave_(SavePath);
        }

        public SaveData Data { get; private set; }

        public bool IsDirty { get; private set; }

        public void Dirty()
        {
            IsDirty = true;
        }

        /// <summary>
        /// Flushes only when the data is dirty and more than timeBetweenDirtyChecks_ seconds have
        /// passed since the last save started. With 60 seconds and a last save at 100, data marked
        /// dirty at 130 is flushed on the first Update after 160. IsDirty is cleared once the save
        /// is handed to the background, not after the disk write; a direct Flush leaves IsDirty set
        /// but resets the timer.
        /// </summary>
        public void Update()
        {
            if (!IsDirty)
            {
                return;
            }

            if (Time.time - lastFlush_ > timeBetweenDirtyChecks_)
            {
                Log.Info("flushing by timer due to being dirty");
                Flush();
                IsDirty = false;
            }
        }
    }
}
