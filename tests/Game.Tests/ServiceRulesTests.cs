/*
 * Builds single services (TicketService, MhlUpdateManager, AntiCheatService and NetworkService) in
 * the test process and drives them by hand. Frames are advanced with UnityPlayer.RunFrame and
 * queued callbacks are run by pumping Dispatcher.Current. Save, Config and SignIn stand in for the
 * persistence, configuration and authentication the services are built with. Save keeps its
 * SaveData in memory, so a test can inspect it or hand the same one to a second service to stand
 * for a restart. The ticket test replaces the static dependency container and clears the static
 * network instance before building its service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using GameServerStandIn;
using Interlace.Amf;
using Ninject;
using TalriTec.Commands.Net;
using TalriTec.EventModel;
using TalriTec.EventModelUtils;
using TalriTec.FancyAmf;
using TalriTec.JsTree;
using TalriTec.Managers;
using TalriTec.Threading;
using UnityEngine;
using Xunit;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.DataLayer.Persistence;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Zallanex.Service;
using Zallanex.Services;

namespace Game.Tests
{
    // The rules the services rest on, with the game's classes built in the test process (no game booted).
    public class ServiceRulesTests
    {
        /// <summary>
        /// The data is built and migrated in the constructor, and every other member does nothing,
        /// so nothing is read from or written to disk.
        /// </summary>
        internal sealed class Save : IPersistenceService
        {
            public Save()
            {
                Data = new SaveData(this);
                Data.MigrateIfNeeded();
            }

            /// <summary>
            /// Each read returns a new event that is already signalled, so anything waiting for a
            /// save to complete returns at once.
            /// </summary>
            public ManualResetEvent SaveCompleteEvent { get { return new ManualResetEvent(true); } }
            public SaveData Data { get; private set; }
            public void SaveTo(string path) { }
            public void Flush() { }
            public void NewGame() { }
            public void Dirty() { }
            public void Update() { }
        }

        internal sealed class Config : IConfig
        {
            public Uri DataUrl { get; set; }
            /// <summary>
            /// The update test expects requests under /data/, the same folder this returns.
            /// </summary>
            public string DataPath { get { return "data/"; } }
            public string AndroidPublicKey { get { return ""; } }
            public string AdminkaName { get { return ""; } }
        }

        // A guest signed in: LoginGuest asks auth.php of a server stand-in at 127.0.0.1:47620 as AuthenticationService does.
        internal sealed class SignIn : IAuthentication
        {
            public event EventHandler<AuthInfo> Authenticating;
            public event EventHandler CreatingCookie { add { } remove { } }
            public string SupportId { get; set; }
            /// <summary>
            /// The uid cookie is set from construction, and IsLoggedIn always reports true.
            /// </summary>
            public Dictionary<string, string> Cookies { get; set; } = new Dictionary<string, string> { { "uid", "100001" } };
            public void Login(string email, string password) { }
            public void Logout() { }
            public bool IsLoggedIn { get { return true; } }

            public void LoginGuest()
            {
                var answer = new HttpClient().GetByteArrayAsync("http://127.0.0.1:47620/auth.php?action=gameLogin&deviceId=rules").Result;
                // The answer is decoded as an AMF array and raised to the Authenticating
                // subscriber; .Result blocks until the HTTP reply arrives, so the event fires on
                // the calling thread.
                Authenticating(this, new AuthInfo((AmfArray)AmfReader.Read(answer)));
            }
        }

        // What an admin's ticket runs: counts its runs.
        [JsTreeClass("impact")]
        public sealed class Gift
        {
            /// <summary>
            /// Public so the test can read the number of runs after the services are done.
            /// </summary>
            public int Given;

            /// <summary>
            /// Registered under the class's "impact" name, this method is what a ticket's
            /// "impact.testGift" function resolves to.
            /// </summary>
            [JsTreeMethod("testGift")]
            public void Give()
            {
                Given++;
            }
        }

        [Fact]
        public void TicketRunsOnceAndNotAgainPushedOrAfterARestart()
        {
            var registry = new JsTreeExecutionRegistry();
            var gift = new Gift();
            registry.RegisterJsTreeObject(gift);
            var kernel = new StandardKernel();
            kernel.Bind<IJsTreeRegistry>().ToConstant(registry);
            // The registry is reached through the static container, so it is bound before any
            // ticket runs, and the static network instance is cleared.
            NiftyInsert.Container = kernel;
            TalriTec.Net.Service.instance = null;

            var impact = new TypedMap();
            impact["func"] = "impact.testGift";
            // Every call builds a fresh ticket with the same id 7 and an impact that is an AMF3
            // map encoded in base64, so repeats differ as objects but not by id.
            Func<ServerTicket> pushed = () => new ServerTicket { id = 7, createTime = 1, authorId = "admin", impact = Convert.ToBase64String(AMF3.Encode(impact)) };
            var save = new Save();
            // Three frames of 1.1 seconds each, with an Update after every frame, give the service
            // time to run what it holds.
            Action<TicketService> play = service =>
            {
                for (int i = 0; i < 3; i++)
                {
                    UnityPlayer.RunFrame(1.1f);
                    service.Update();
                }
            };

            var events1 = new EventAggregator();
            var tickets = new TicketService(events1, save);
            // In both runs the playfield-loaded event is published before any ticket arrives.
            events1.GetEvent<PlayfieldLoadedEvent>().Publish(new PlayfieldLoadedEventArgs());
            tickets.ResolveTicket(pushed());
            tickets.ResolveTicket(pushed());
            play(tickets);
            // The same ticket pushed twice still runs once: Given is 1 and the saved ticket has a
            // finish time.
            Assert.Equal(1, gift.Given);
            Assert.True(save.Data.ServerTickets[7].finishTime > 0);

            // Resolve is called on the saved ticket, and a second service on the same save stands
            // for a restart; pushing the same ticket again leaves Given at 1.
            save.Data.ServerTickets[7].Resolve();
            var events2 = new EventAggregator();
            var restarted = new TicketService(events2, save);
            events2.GetEvent<PlayfieldLoadedEvent>().Publish(new PlayfieldLoadedEventArgs());
            restarted.ResolveTicket(pushed());
            play(restarted);
            Assert.Equal(1, gift.Given);
        }

        // clientSettings.amf from a data server of the test's own, which records what the client asks for.
        static List<string> UpdateContent(string minClientVersion, out MhlUpdateManager manager)
        {
            // Serves the client settings with the given minimum client version and returns every
            // path the manager requested, in order.
            var asked = new List<string>();
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://127.0.0.1:47619/");
                server.Start();
                // The listener thread answers one request at a time; GetContext throws once the
                // listener stops at the end of the using block, which ends the thread.
                new Thread(() =>
                {
                    while (server.IsListening)
                    {
                        HttpListenerContext context;
                        try { context = server.GetContext(); } catch (Exception) { return; }
                        // The list is shared with the test thread, so both sides lock it.
                        lock (asked) asked.Add(context.Request.Url.AbsolutePath);
                        var settings = new TypedMap();
                        settings["id"] = 1L;
                        settings["minClientVersion"] = minClientVersion;
                        settings["maxClientVersion"] = "9.0.0";
                        settings["minContentVersion"] = "1.0.0";
                        settings["urlGooglePlay"] = "market://details?id=test";
                        // Only clientSettings.amf gets a body and a 200; every other path gets an
                        // empty 404, so any further request is recorded but finds no content.
                        var body = context.Request.Url.AbsolutePath.EndsWith("clientSettings.amf") ? AMF3.Encode(settings) : new byte[0];
                        context.Response.StatusCode = body.Length > 0 ? 200 : 404;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                // Two of the manager's dependencies are passed as null, so its data comes only
                // from this server and the in-memory save.
                manager = new MhlUpdateManager(null, new Config { DataUrl = new Uri("http://127.0.0.1:47619/") }, null, new Save());
                var ready = false;
                manager.ContentReadyEvent += () => ready = true;
                manager.UpdateContent(false);
                var clock = Stopwatch.StartNew();
                // The dispatcher is pumped every 10 ms until the content is ready or 20 seconds
                // pass.
                while (!ready && clock.Elapsed.TotalSeconds < 20)
                {
                    Dispatcher.Current.Update();
                    Thread.Sleep(10);
                }
                Assert.True(ready);
            }
            // The copy is taken under the lock because the listener thread may still touch the
            // list.
            lock (asked) return new List<string>(asked);
        }

        [Fact]
        public void UpdateGateHoldsAnOldClientAndUpdatesNoContent()
        {
            MhlUpdateManager manager;
            // With minClientVersion 9.0.0 the manager asks for nothing past the settings and flags
            // a required update with the store link; with 1.0.0 it goes on to fetch
            // contextConfig.amf.
            Assert.Equal(new[] { "/data/clientSettings.amf" }, UpdateContent("9.0.0", out manager));
            Assert.True(manager.ClientUpdateRequired);
            Assert.True(manager.ClientUpdateAvailable);
            Assert.Equal("market://details?id=test", manager.ClientSettings.urlGooglePlay);

            Assert.Contains("/data/contextConfig.amf", UpdateContent("1.0.0", out manager));
            Assert.False(manager.ClientUpdateRequired);
        }

        [Fact]
        public void TimeRollbackAcrossAPauseJailsForTheTermOfJailTerms()
        {
            UnityPlayer.RunFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
            // The data context and its rows are created without running constructors, and only the
            // fields the service reads are set; banTimerCheater stays at its default false until
            // set.
            var context = (ZallanexAmfTestDataContext)RuntimeHelpers.GetUninitializedObject(typeof(ZallanexAmfTestDataContext));
            context.gameSettings = (GameSettings)RuntimeHelpers.GetUninitializedObject(typeof(GameSettings));
            context.stats = new Dictionary<string, Stats>();
            context.jailTerms = new Dictionary<int, JailTerms>();
            // Each row holds an id, a count and a jail time in seconds: count 1 jails for 3600 and
            // count 2 for 86400.
            foreach (var term in new[] { new[] { 1, 1, 3600 }, new[] { 2, 2, 86400 } })
            {
                var row = (JailTerms)RuntimeHelpers.GetUninitializedObject(typeof(JailTerms));
                row.id = term[0];
                row.count = term[1];
                row.time = term[2];
                context.jailTerms[row.id] = row;
            }
            var events = new EventAggregator();
            var jailed = new List<ImprisonEventArgs>();
            events.GetEvent<ImprisonEvent>().Subscribe(args => jailed.Add(args));
            var anticheat = new AntiCheatService(events, context, new MetricsService(events, context), new JsTreeExecutionRegistry(), null);
            anticheat.cleanBanCounter();
            // Each pause raises the clock value stored at the pause by the rollback, so on return
            // the time read appears to have gone back by that many seconds.
            Action<int> pause = rollback =>
            {
                anticheat.OnApplicationPaused();
                // the device's clock read at the pause is ahead of the one read at the return by the rollback
                PlayerPrefs.SetInt(AntiCheatService.KEY_PAUSED_TIME, PlayerPrefs.GetInt(AntiCheatService.KEY_PAUSED_TIME) + rollback);
                anticheat.OnApplicationUnpaused();
            };

            anticheat.OnApplicationStarted();
            // A one-hour rollback jails no one while banTimerCheater is false.
            pause(3600);
            Assert.Empty(jailed);

            context.gameSettings.banTimerCheater = true;
            anticheat.OnApplicationStarted();
            // With the check on, a 10-second rollback is still not punished; the two one-hour
            // rollbacks that follow are, first with the count-1 term of 3600 seconds and then the
            // count-2 term of 86400.
            pause(10);
            Assert.Empty(jailed);
            pause(3600);
            pause(3600);
            Assert.Equal(new[] { 3600f, 86400f }, jailed.ConvertAll(j => j.time));
            Assert.All(jailed, j => Assert.Equal(SetBlockTimeCmd.BLOCK_REASON_TIME_CHEATING, j.reason));
        }

        /// <summary>
        /// Builds an applySteps command whose steps map holds the single given step, keyed by its
        /// number as a string.
        /// </summary>
        static AmfArray Steps(long step)
        {
            var steps = new AmfArray();
            steps[step.ToString()] = 1;
            var command = new AmfArray();
            command["cmd"] = "applySteps";
            command["steps"] = steps;
            return command;
        }

        [Fact]
        public void UnsentCommandIsSentAgainAndASentOneIsNot()
        {
            using (var server = GameServer.Start(47620, 47621))
            {
                // A game booted in this process (BootTests) may quit with its last save at the head of the main command
                // queue, never told it was sent (its socket and dispatcher are gone), and the queue waits behind it: that
                // game is over, so its commands end here, sent to no server.
                TalriTec.Net.Service.instance = null;
                // The private field names must match those in CommandManager; otherwise GetField
                // returns null and the GetValue call on it throws.
                var main = typeof(CommandManager).GetField("main_", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                var head = (TalriTec.Commands.Command)main.GetType().GetField("current_", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                if (head != null)
                {
                    head.Complete();
                }
                var save = new Save();
                var unsent = Steps(11);
                // A command left unsent by an earlier session sits in the save's network data
                // before the service is built.
                save.Data.NetworkData.Add(unsent);
                var auth = new SignIn();
                var network = new NetworkService(auth, save);
                // each command as it goes out, and those the service keeps until answered
                var sent = new List<AmfArray>();
                var kept = new List<AmfArray>();
                // A command goes into kept only if it is still in the save's network data at the
                // moment it is sent.
                GlobalEvents.GetEvent<SendDataEvent>().Subscribe(args =>
                {
                    sent.Add(args.Command.Data);
                    if (save.Data.NetworkData.Contains(args.Command.Data))
                    {
                        kept.Add(args.Command.Data);
                    }
                }, true);
                // Each 20 ms pass runs a 0.1 s frame, the main update, the dispatcher and the
                // network service in that order, for the given number of wall-clock seconds.
                Action<double> play = seconds =>
                {
                    var clock = Stopwatch.StartNew();
                    while (clock.Elapsed.TotalSeconds < seconds)
                    {
                        UnityPlayer.RunFrame(0.1f);
                        OneSceneOnlyEvent<MainUpdate>.GlobalPublish();
                        Dispatcher.Current.Update();
                        network.Update();
                        Thread.Sleep(20);
                    }
                };

                auth.LoginGuest();
                play(2);
                // After sign-in the saved command is sent exactly once and, once answered, leaves
                // the network data empty.
                Assert.Single(sent, unsent);
                Assert.Empty(save.Data.NetworkData);

                // A new steps command and a ping are queued after the backlog has cleared.
                var own = Steps(12);
                CommandManager.Add(new SendDataCmd(own));
                var ping = new AmfArray();
                ping["cmd"] = "ping";
                CommandManager.Add(new SendDataCmd(ping));
                play(2);
                Assert.Single(sent, unsent);
                Assert.Single(sent, own);
                // Only the steps commands were kept until answered, not the ping; neither was sent
                // twice, and the session's enter command went out as well.
                Assert.Equal(new[] { unsent, own }, kept);
                Assert.Contains(sent, command => (string)command["cmd"] == "enter");
                Assert.Contains(ping, sent);
                Assert.Empty(save.Data.NetworkData);
                // The connection is closed and the static instance cleared, so later tests start
                // without it.
                TalriTec.Net.Service.instance.CloseConnection();
                TalriTec.Net.Service.instance = null;
            }
        }
    }
}
