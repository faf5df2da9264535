/*
 * Unit tests run in process, with no host process, for four parts of the framework: the event
 * aggregator, the Dispatcher's delayed and cross-thread tasks, the command queue, and reading AMF3
 * into table rows, the context config and the settings asset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Interlace.Amf;
using TalriTec.Assets;
using TalriTec.Commands;
using TalriTec.EventModel;
using TalriTec.FancyAmf;
using TalriTec.FancyTools;
using TalriTec.Managers;
using TalriTec.Threading;
using UnityEngine;
using Xunit;
using Zallanex.DataLayer.GeneratedAmf;

namespace Game.Tests
{
    public class FrameworkTests
    {
        class Ping : CompositeEvent<int> { }

        /// <summary>
        /// Execute only marks the command as started. It finishes only when the test calls
        /// Complete, which lets the test see the queue waiting.
        /// </summary>
        class ManualCmd : Command
        {
            public bool started;

            public override void Execute()
            {
                started = true;
            }
        }

        [Fact]
        public void EventReachesItsSubscribersUntilTheyLeaveAndAFilterHoldsBack()
        {
            var aggregator = new EventAggregator();
            var all = new List<int>();
            var big = new List<int>();
            Action<int> handler = all.Add;
            var ping = aggregator.GetEvent<Ping>();
            ping.Subscribe(handler);
            // The second subscription passes only values above 1, and its returned token removes
            // it when disposed.
            var token = ping.Subscribe(big.Add, x => x > 1);

            ping.Publish(1);
            ping.Publish(2);
            ping.Unsubscribe(handler);
            token.Dispose();
            // Both subscribers have left by now, so 3 reaches neither list.
            ping.Publish(3);

            // GetEvent returns the same instance for the same type, so subscribers and publishers
            // meet on it.
            Assert.Same(ping, aggregator.GetEvent<Ping>());
            Assert.Equal(new[] { 1, 2 }, all);
            Assert.Equal(new[] { 2 }, big);
        }

        [Fact]
        public void DispatcherRunsPostedTasksOnlyWhenDueAndOnTheMainThread()
        {
            var dispatcher = new Dispatcher();
            var ran = new List<int>();
            dispatcher.Update();
            dispatcher.PostTask(() => ran.Add(Thread.CurrentThread.ManagedThreadId), TimeSpan.FromMilliseconds(50));
            dispatcher.Update();
            Assert.Empty(ran);

            Thread.Sleep(80);
            // Nothing has called Update since the task became due, so it has not run yet.
            Assert.Empty(ran);
            // This Update runs the now-due delayed task, which adds the first entry.
            dispatcher.Update();
            var worker = new Thread(() => dispatcher.InvokeOnMainThread(() => ran.Add(Thread.CurrentThread.ManagedThreadId)));
            worker.Start();
            worker.Join();
            // The worker is not the main thread, so its action is only queued. Join ensures
            // InvokeOnMainThread has returned before this check.
            Assert.Single(ran);
            dispatcher.Update();

            // Both entries hold the test thread's id, including the one queued from the worker.
            Assert.Equal(new[] { Thread.CurrentThread.ManagedThreadId, Thread.CurrentThread.ManagedThreadId }, ran);
        }

        [Fact]
        public void CommandQueueRunsItsCommandsInOrderAndReportsCompletion()
        {
            var queue = CommandManager.AddNewQueue();
            var log = new List<string>();
            var first = new ManualCmd();
            first.CommandCompleted.Actions += c => log.Add("first done");
            var second = new DynamicCmd(() => log.Add("second"));

            queue.Add(first);
            queue.Add(second);
            // Adding the first command starts it at once, while the second waits for it to
            // complete.
            Assert.True(first.started);
            Assert.Empty(log);

            // Complete raises CommandCompleted first and only then lets the queue run the second
            // command, which fixes the order in the log.
            first.Complete();
            Assert.Equal(new[] { "first done", "second" }, log);
            Assert.True(second.done);
        }

        [Fact]
        public void TableRowContextConfigAndSettingsReadFromAmf3()
        {
            var amf = new AmfArray();
            amf["id"] = 7;
            amf["title"] = "Gym";
            amf["posX"] = 1.5;
            var room = new Rooms((AmfArray)AmfReader.Read(amf.Serealize()));
            Assert.Equal(7, room.id);
            Assert.Equal("Gym", room.title);
            Assert.Equal(1.5, room.posX);
            // impact was never set in the AMF, so its field reports IsSet false instead of
            // throwing.
            Assert.False(room.impact.IsSet);

            var file = new AmfArray();
            file["mtime"] = 5.0;
            file["size"] = 10;
            var files = new AmfArray();
            files["rooms.amf"] = file;
            var config = new AmfArray();
            config["path"] = "shared/web/ru/";
            config["files"] = files;
            // The nested arrays map into ContextConfig, with files keyed by file name.
            var context = config.Serealize().Deserialize<ContextConfig>();
            Assert.Equal("shared/web/ru/", context.path);
            Assert.Equal(10, context.files["rooms.amf"].size);

            // Resources loads from the test output's Resources folder, and the asserts pin the
            // settings shipped there.
            UnityPlayer.ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
            var settings = Resources.Load<AmfAsset>(FancySettingsProvider.SettingsPath).Get<MhlSettings>();
            Assert.Equal("127.0.0.1:47610", settings.DataUrl.Value);
            Assert.Equal(new[] { "web" }, settings.Builds.Keys);
            Assert.False(settings.RuntimeDebugInfo.Value);
        }
    }
}
