// Stand-in for the game's servers (no real servers; see README): the data server (auth.php, the data path's
// files, payment.php, the admin panel) over HTTP and the game server (framed AMF3 commands) over TCP, both on 127.0.0.1 only.
using System;
using System.IO;

namespace GameServerStandIn
{
    public sealed class GameServer : IDisposable
    {
        readonly Content content;
        readonly Users users;
        readonly DataServer data;
        readonly GameSocketServer game;

        GameServer(int httpPort, int tcpPort)
        {
            content = Content.Load(Path.Combine(AppContext.BaseDirectory, "content"), Path.Combine(Environment.CurrentDirectory, "run", "server"), httpPort);
            users = new Users(content.Tickets);
            game = new GameSocketServer(tcpPort, users, content.TimeCheatThreshold);
            data = new DataServer(httpPort, tcpPort, content, users, this);
        }

        public static GameServer Start(int httpPort = 47610, int tcpPort = 47611)
        {
            var server = new GameServer(httpPort, tcpPort);
            try
            {
                server.game.Start();
                server.data.Start();
            }
            catch
            {
                server.Dispose();
                throw;
            }
            return server;
        }

        // The servers' clock moves on by the given seconds while the device's clock stays: to the game server the
        // device's clock was set back by as much.
        public static void MoveClock(double seconds)
        {
            Users.Shift += seconds;
        }

        // For a test: auth.php refuses every login the way the real server does (status false and an error).
        public bool RefuseSignIn { get; set; }

        // What payment.php answers (PaymentStatus): no store exists, so a receipt is never validated and stays to be
        // tried later (0, TRY_LATER); only a test sets another answer (1 OK, 2 ALREADY_PROCESSED, 3 INVALID).
        public long PaymentStatus { get; set; }

        public void Dispose()
        {
            data.Dispose();
            game.Dispose();
        }
    }
}
