/*
 * Base for server commands. Each instance takes the next sequence number and is registered under
 * it in the static allCommands map. The service reports progress through Sent and Answered, and
 * completeOnSent decides which of them completes the command.
 */
using System;
using System.Collections.Generic;
using TalriTec.BasicEvents;
using TalriTec.EventModel;
using TalriTec.Threading;
using Interlace.Amf;
namespace TalriTec.Commands.Net
{
    public abstract class NetCommand : Command
    {
        public bool dummy;

        public int seq;

        /// <summary>
        /// Entries are added in the constructor and never removed here.
        /// </summary>
        public static Dictionary<int, NetCommand> allCommands = new Dictionary<int, NetCommand>();

        protected static int sequence;

        public event Action<NetCommand> answered;

        public event Action<NetCommand> onSuccess;

        public event Action<NetCommand> onFailure;

        public AmfArray[] amfs;

        public AmfArray amf;

        public bool completeOnSent = true;

        public object answer = string.Empty;

        public NetCommand()
        {
            // Takes the current counter and then bumps it, so the first command gets 0 and the
            // next gets 1.
            seq = sequence;
            allCommands[seq] = this;
            sequence++;
        }

        public void Sent()
        {
            // With the default of true, the command finishes once its data is sent; set it to
            // false to wait for Answered.
            if (completeOnSent)
            {
                Complete();
            }
        }

        public void Answered()
        {
            bool status = true;
            if (answered != null)
            {
                answered(this);
            }
            // The status is null when missing or not a bool, and then neither onSuccess nor
            // onFailure fires; amf must be set before this runs.
            var flag = amf["status"] as bool?;
            if (flag == status && onSuccess != null)
            {
                // answered runs synchronously, while the success and failure handlers are posted
                // to Dispatcher.Current and run later.
                Dispatcher.Current.PostTask(() => onSuccess(this));
            }
            if (flag == !status && onFailure != null)
            {
                Dispatcher.Current.PostTask(() => onFailure(this));
            }
            // The done guard prevents a second Complete, e.g. when PingCmd has already completed
            // on its timeout.
            if (!completeOnSent && !done)
            {
                Complete();
            }
        }

        protected void Get()
        {
            // With no service instance this does nothing and the command stays pending.
            if (TalriTec.Net.Service.instance != null)
            {
                TalriTec.Net.Service.instance.Get(this);
            }
        }

        protected void Send(byte[] data)
        {
            if (TalriTec.Net.Service.instance != null)
            {
                TalriTec.Net.Service.instance.Send(data, this);
            }
        }
    }
}
