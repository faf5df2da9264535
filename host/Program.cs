using System;
using System.Collections.Concurrent;
using System.Threading;
using GameServerStandIn;
using UnityEngine;

namespace Host
{
    // Does Unity's part: starts the server stand-in on 127.0.0.1, builds the start scene (or the scene the argument
    // names: EditorRoom, DebugScenes/SaveGameTests, AdminkaExample) and runs frames until Ctrl+C or the end of the input.
    // The player's steps (see Steps) come from standard input; each is taken once the game is quiet (Settled), as a
    // player waits for the screen before the next click.
    public static class Program
    {
        public static void Main(string[] args)
        {
            var scene = args.Length > 0 ? args[0] : Zallanex.Infrastructure.Scenes.Start;
            var stop = false;
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop = true;
            };
            var steps = new BlockingCollection<string>();
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    steps.Add(line);
                }
                steps.CompleteAdding();
            }) { IsBackground = true }.Start();

            using (GameServer.Start())
            {
                Scenes.Register();
                UnityPlayer.LoadScene(scene);
                var lastStep = 0f;
                while (!stop)
                {
                    Frame();
                    var settled = Settled(lastStep);
                    string step;
                    if ((settled || Time.realtimeSinceStartup - lastStep > 10f) && steps.TryTake(out step))
                    {
                        Console.WriteLine("> " + step);
                        Steps.Run(step, Console.Out);
                        lastStep = Time.realtimeSinceStartup;
                    }
                    else if (steps.IsCompleted && settled)
                    {
                        stop = true;
                    }
                }
                UnityPlayer.Quit();
            }
        }

        // One frame of the player, at 60 frames a second.
        public static void Frame()
        {
            UnityPlayer.RunFrame(1f / 60f);
            Thread.Sleep(16);
        }

        // The game is waiting for the player: nothing loads and nothing was logged for a second since the last step.
        public static bool Settled(float lastStep)
        {
            var now = Time.realtimeSinceStartup;
            return !UnityPlayer.Busy && now - UnityPlayer.LastLogTime > 1f && now - lastStep > 1f;
        }
    }
}
