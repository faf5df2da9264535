using System;
using System.Threading;
using GameServerStandIn;
using UnityEngine;

namespace Host
{
    // Does Unity's part: starts the server stand-in on 127.0.0.1, builds the start scene
    // (or, with the argument EditorRoom, the room editor's scene) and runs frames until Ctrl+C.
    public static class Program
    {
        public static void Main(string[] args)
        {
            var editor = args.Length > 0 && args[0] == "EditorRoom";
            var stop = false;
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                stop = true;
            };
            using (GameServer.Start())
            {
                UnityPlayer.LoadScene(editor ? "EditorRoom" : "_SceneStart", editor ? (Action)Scenes.BuildEditorRoom : Scenes.BuildStart);
                while (!stop)
                {
                    UnityPlayer.RunFrame(1f / 60f);
                    Thread.Sleep(16);
                }
                UnityPlayer.Quit();
            }
        }
    }
}
