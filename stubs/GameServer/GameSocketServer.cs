using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServerStandIn
{
    // The game server over TCP: frames of a 4-byte big-endian length and an AMF3 body (length 0 is a keep-alive).
    // A request is a map with cmd and seq; the reply carries the same seq, status, the server time and, for enter,
    // the updates that create the user's node in the client's luasrv tree. Each command handled is logged, with what
    // the server kept of it. A client whose clock moved against the server's by more than the content's
    // settings.timeCheatThreshold since its last command is counted a time cheat: events.timeCheatCounter is pushed
    // after the reply, as a message of its own (no seq).
    sealed class GameSocketServer : IDisposable
    {
        readonly TcpListener listener;
        readonly Users users;
        readonly double timeCheatThreshold;
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly List<Thread> readers = new List<Thread>();
        Thread thread;

        public GameSocketServer(int tcpPort, Users users, double timeCheatThreshold)
        {
            listener = new TcpListener(IPAddress.Loopback, tcpPort);
            this.users = users;
            this.timeCheatThreshold = timeCheatThreshold;
        }

        public void Start()
        {
            listener.Start();
            thread = new Thread(Accept_) { IsBackground = true, Name = "GameServer TCP" };
            thread.Start();
        }

        // Stops taking connections; a client that has closed its end is read to the end (for at most a second).
        public void Dispose()
        {
            listener.Stop();
            var deadline = DateTime.UtcNow.AddSeconds(1);
            Thread[] all;
            lock (clients)
            {
                all = readers.ToArray();
            }
            foreach (var reader in all)
            {
                reader.Join(TimeSpan.FromTicks(Math.Max(0, (deadline - DateTime.UtcNow).Ticks)));
            }
            lock (clients)
            {
                foreach (var client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        void Accept_()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (clients)
                {
                    clients.Add(client);
                }
                var reader = new Thread(() => Serve_(client)) { IsBackground = true, Name = "GameServer client" };
                lock (clients)
                {
                    readers.Add(reader);
                }
                reader.Start();
            }
        }

        void Serve_(TcpClient client)
        {
            client.NoDelay = true;
            User user = null;
            try
            {
                var stream = client.GetStream();
                byte[] frame;
                while ((frame = ReadFrame_(stream)) != null)
                {
                    if (frame.Length == 0)
                    {
                        continue;
                    }
                    int size;
                    var request = AMF3.Decode(frame, 0, out size).Map;
                    if (request == null)
                    {
                        continue;
                    }
                    var pushes = new List<TypedMap>();
                    WriteFrame_(stream, Answer_(request, ref user, pushes));
                    foreach (var push in pushes)
                    {
                        WriteFrame_(stream, push);
                    }
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException || e is SocketException))
                {
                    Console.Error.WriteLine("[GameServer] game connection: " + e);
                }
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }

        static void WriteFrame_(Stream stream, TypedMap message)
        {
            var body = AMF3.Encode(message);
            var data = new byte[body.Length + 4];
            data[0] = (byte)(body.Length >> 24);
            data[1] = (byte)(body.Length >> 16);
            data[2] = (byte)(body.Length >> 8);
            data[3] = (byte)body.Length;
            Buffer.BlockCopy(body, 0, data, 4, body.Length);
            stream.Write(data, 0, data.Length);
        }

        static byte[] ReadFrame_(Stream stream)
        {
            var header = ReadExactly_(stream, 4);
            if (header == null)
            {
                return null;
            }
            var length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
            if (length < 0)
            {
                throw new IOException("Bad frame length " + length);
            }
            return length == 0 ? new byte[0] : ReadExactly_(stream, length);
        }

        static byte[] ReadExactly_(Stream stream, int count)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count; )
            {
                var n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                {
                    return null;
                }
                read += n;
            }
            return buffer;
        }

        TypedMap Answer_(TypedMap request, ref User user, List<TypedMap> pushes)
        {
            TypedValue cmd, seq;
            request.TryGetValue("cmd", out cmd);
            request.TryGetValue("seq", out seq);
            var reply = new TypedMap();
            reply["seq"] = seq.Integer;
            reply["time"] = Users.Now;
            if (cmd.String == "enter")
            {
                user = users.Find(request.Get("setCookie[user]").String, request.Get("setCookie[account]").String);
                if (user == null)
                {
                    return Fail_(reply, "Unknown user: sign in first");
                }
                var value = new TypedMap();
                lock (user)
                {
                    value["ticketsCL"] = Copy_(user.Tickets);
                    user.ClockOffset = null;
                }
                Log_(user, "enter, tickets [" + string.Join(",", value["ticketsCL"].Map.Keys) + "]");
                var path = new TypedList();
                path.Add("user");
                var update = new TypedMap();
                update["path"] = path;
                update["value"] = value;
                var updates = new TypedList();
                updates.Add(update);
                reply["status"] = true;
                reply["updates"] = updates;
                return reply;
            }
            if (cmd.String == "ping")
            {
                reply["status"] = true;
                return reply;
            }
            if (user == null)
            {
                return Fail_(reply, "Not entered");
            }
            lock (user)
            {
                CheckClock_(user, request.Get("clientTime"), pushes);
                switch (cmd.String)
                {
                    case "saveProfile":
                        var profile = new TypedMap();
                        profile["id"] = request.Get("id").String ?? string.Empty;
                        profile["data"] = request.Get("data");
                        profile["meta"] = request.Get("meta");
                        profile["saveTime"] = Users.Now;
                        user.Profiles[profile["id"].String] = profile;
                        Log_(user, "saveProfile '" + profile["id"].String + "', " + (profile["data"].String ?? "").Length + " chars");
                        break;
                    case "getProfile":
                        TypedMap saved;
                        if (!user.Profiles.TryGetValue(request.Get("id").String ?? string.Empty, out saved))
                        {
                            return Fail_(reply, "No profile");
                        }
                        foreach (var pair in saved)
                        {
                            reply[pair.Key] = pair.Value;
                        }
                        Log_(user, "getProfile '" + saved["id"].String + "'");
                        break;
                    case "applyMetrics":
                        foreach (var metric in Items_(request.Get("metrics")))
                        {
                            user.Metrics.Add(metric.Map);
                            Log_(user, "applyMetrics " + metric["code"].String + " " + metric["value"].Integer + " object " + metric["objectId"].Integer);
                        }
                        break;
                    case "applySteps":
                        var steps = request.Get("steps").Map;
                        if (steps != null)
                        {
                            foreach (var step in steps.Keys)
                            {
                                long id;
                                if (long.TryParse(step.String, out id))
                                {
                                    user.Steps.Add(id);
                                    Log_(user, "applySteps " + id);
                                }
                            }
                        }
                        break;
                    case "resolveTicket":
                        user.Tickets.Remove(request.Get("id").Integer.ToString());
                        Log_(user, "resolveTicket " + request.Get("id").Integer + (string.IsNullOrEmpty(request.Get("errorMessage").String) ? "" : ", error: " + request.Get("errorMessage").String));
                        break;
                    case "setBlockTime":
                        user.BlockedUntil = Users.Now + request.Get("timeLeft").Double;
                        user.BlockReason = request.Get("reason").Integer;
                        Log_(user, "setBlockTime " + request.Get("timeLeft").Integer + " s, reason " + user.BlockReason);
                        break;
                    default:
                        return Fail_(reply, "Unknown command " + cmd.String);
                }
            }
            reply["status"] = true;
            return reply;
        }

        // The client's clock against the server's: a jump of more than the threshold since the last command counts.
        void CheckClock_(User user, TypedValue clientTime, List<TypedMap> pushes)
        {
            if (clientTime.Type != TypedValue.ValueType.Double && clientTime.Type != TypedValue.ValueType.Integer)
            {
                return;
            }
            var offset = clientTime.Double - Users.Now;
            var jump = offset - (user.ClockOffset ?? offset);
            user.ClockOffset = offset;
            if (timeCheatThreshold <= 0 || Math.Abs(jump) <= timeCheatThreshold)
            {
                return;
            }
            user.TimeCheatCounter++;
            Log_(user, "time cheat: the client's clock moved " + (long)jump + " s, timeCheatCounter " + user.TimeCheatCounter);
            var path = new TypedList();
            path.Add("events");
            path.Add("timeCheatCounter");
            var value = new TypedMap();
            value["timeCheatCounter"] = user.TimeCheatCounter;
            var update = new TypedMap();
            update["path"] = path;
            update["value"] = value;
            var updates = new TypedList();
            updates.Add(update);
            var push = new TypedMap();
            push["time"] = Users.Now;
            push["updates"] = updates;
            pushes.Add(push);
        }

        static void Log_(User user, string what)
        {
            Console.WriteLine("[GameServer] user " + user.Id + ": " + what);
        }

        static TypedMap Fail_(TypedMap reply, string error)
        {
            reply["status"] = false;
            reply["error"] = error;
            return reply;
        }

        static TypedMap Copy_(TypedMap map)
        {
            var copy = new TypedMap();
            foreach (var pair in map)
            {
                copy[pair.Key] = pair.Value;
            }
            return copy;
        }

        // The dense items of a decoded AMF array: a list, or the "_list" of an array that has named keys too.
        static TypedList Items_(TypedValue value)
        {
            return value.List ?? value["_list"].List ?? new TypedList();
        }
    }

    static class TypedMapExtensions
    {
        public static TypedValue Get(this TypedMap map, string key)
        {
            TypedValue value;
            return map.TryGetValue(key, out value) ? value : TypedValue.Undefined;
        }
    }
}
