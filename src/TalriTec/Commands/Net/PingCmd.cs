/*
 * Sends a "ping" request stamped with its own seq and then waits for the answer. A 10-second
 * WaitCmd runs alongside it. If the ping is still not done when the wait ends, it closes the
 * connection, publishes PingFailedEvent and completes.
 */
using System;
using TalriTec.Net;
using Interlace.Amf;

namespace TalriTec.Commands.Net
{
    public class PingCmd : SendDataCmd
    {
        private static readonly float PING_TIMEOUT = 10f;
        private WaitCmd _waitCmd;

        public PingCmd()
            : base()
        {
            this.arr = new AmfArray();
            this.arr["cmd"] = "ping";
            this.arr["seq"] = this.seq;
            this.autoLog = false;
            // Only an answer or the timeout can finish this command.
            this.completeOnSent = false;
        }

        public override void Execute()
        {
            base.Execute();
            _waitCmd = new WaitCmd(PING_TIMEOUT);
            _waitCmd.CommandCompleted.Subscribe(onPingTimeOut);
            _waitCmd.Start();
        }

        private void onPingTimeOut(Command cmd)
        {
            _waitCmd.CommandCompleted.Unsubscribe(onPingTimeOut);
            _waitCmd.Complete();
            // done is already true when the answer arrived within the timeout, and then nothing
            // happens here.
            if (!done)
            {
                Logger.AddRecord("No answer on PING. Closing connection...", Logger.LoggerLevel.INFO);
                Service.instance.CloseConnection();
                TalriTec.EventModel.GlobalEvents.GetEvent<PingFailedEvent>()
                            .Publish(new PingFailedEventArgs()
                            {
                                error = "Connection to the server was interrupted"
                            });
                Complete();
            }
        }

    }
}
