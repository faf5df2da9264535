using System;
using System.Collections.Generic;

namespace GameServerStandIn
{
    // A player the servers know, kept in memory: the guest account, saved profiles, server tickets, steps, block time.
    sealed class User
    {
        public string Id;
        public string Account;
        public string DeviceId;
        public readonly Dictionary<string, TypedMap> Profiles = new Dictionary<string, TypedMap>();
        public readonly TypedMap Tickets = new TypedMap();
        public readonly HashSet<long> Steps = new HashSet<long>();
        public readonly List<TypedMap> Metrics = new List<TypedMap>();
        public double BlockedUntil;
        public long BlockReason;
        public long TimeCheatCounter;
        public double? ClockOffset;
    }

    sealed class Users
    {
        readonly Dictionary<string, User> byId = new Dictionary<string, User>();
        readonly Dictionary<string, User> byDevice = new Dictionary<string, User>();
        readonly TypedList tickets;
        int next = 100001;

        public Users(TypedList tickets)
        {
            this.tickets = tickets;
        }

        // The servers' clock: this machine's, moved on by what the host moved it (GameServer.MoveClock).
        public static double Now
        {
            get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + Shift; }
        }

        public static double Shift;

        // gameLogin: the user of the cookies if they match, else the guest of this device, else a new guest.
        public User SignIn(string userId, string account, string deviceId)
        {
            lock (this)
            {
                User user;
                if (userId != null && byId.TryGetValue(userId, out user) && user.Account == account)
                {
                    return user;
                }
                if (!string.IsNullOrEmpty(deviceId) && byDevice.TryGetValue(deviceId, out user))
                {
                    return user;
                }
                user = new User { Id = (next++).ToString(), Account = Guid.NewGuid().ToString("N"), DeviceId = deviceId };
                foreach (var ticket in tickets)
                {
                    var given = new TypedMap();
                    given["id"] = ticket["id"].Integer;
                    given["createTime"] = Now;
                    given["finishTime"] = 0.0;
                    given["authorId"] = ticket["authorId"].String ?? string.Empty;
                    given["impact"] = Convert.ToBase64String(AMF3.Encode(ticket["impact"]));
                    user.Tickets[ticket["id"].Integer.ToString()] = given;
                }
                byId[user.Id] = user;
                if (!string.IsNullOrEmpty(deviceId))
                {
                    byDevice[deviceId] = user;
                }
                return user;
            }
        }

        // enter: the user the auth cookies name.
        public User Find(string userId, string account)
        {
            lock (this)
            {
                User user;
                return userId != null && byId.TryGetValue(userId, out user) && user.Account == account ? user : null;
            }
        }
    }
}
