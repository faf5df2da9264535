/*
 * Stamps an AMF request with clientTime, logs it and serializes it. For sockets it frames the
 * bytes with a length prefix, then publishes SendDataEvent and hands the data to the service.
 */
using System;
using System.Collections.Generic;
using System.Text;
using TalriTec.EventModel;
using TalriTec.Collections;
using Interlace.Amf;
using TalriTec.Utils;
using TalriTec.Net;
namespace TalriTec.Commands.Net
{
	public class SendDataEventArgs
	{
	    public SendDataEventArgs()
	    {
	    }
	    
	    public SendDataCmd Command
	    {
			get;
		    set;
		}
	}
	public class SendDataEvent : CompositeEvent<SendDataEventArgs> {
	
	}
	public class SendDataCmd : NetCommand
    {
        protected AmfArray arr;

		/// <summary>
		/// Leaves arr null; subclasses such as PingCmd must set it before Execute.
		/// </summary>
		public SendDataCmd()
        {
            autoLog = true;
        }

		public SendDataCmd(Indexer data) {
			// The base constructor has already assigned seq, so the payload carries this command's
			// number.
			data.table["seq"] = seq;
            arr = data.toAMF();
		}

		public SendDataCmd(AmfArray amf)
        {
            amf["seq"] = seq;
            this.arr = amf;
		}

	    public AmfArray Data
	    {
            get { return arr; }
	    }

	    

        public override void Execute() {
            arr["clientTime"] = TimeUtils.GetLocalTimestamp();
			string seqString = arr["seq"] != null ? " -seq=" + arr["seq"] : string.Empty;
			Logger.AddRecord("<< SRV_CMD: "
			           + (arr["cmd"] != null ? " " + arr["cmd"] : string.Empty)
			           + seqString, arr, Logger.LoggerLevel.EXEC_SERV_COMMAND);
			var data = arr.Serealize();

			if (!Service.isHTTP)
            {
				var length = BitConverter.GetBytes(data.Length);

				// BitConverter yields the platform's byte order, little-endian on common hardware,
				// and reversing it gives a big-endian 4-byte prefix, e.g. a 300-byte payload goes
				// out as 00 00 01 2C followed by 304 bytes in all.
				Array.Reverse(length);
				
				var request = new byte[length.Length + data.Length];
				length.CopyTo(request, 0);
				data.CopyTo(request, length.Length);
				
				data = request;
			}

			// Published before the service check, so listeners see the command even when nothing
			// is sent.
			GlobalEvents.GetEvent<SendDataEvent>().Publish(new SendDataEventArgs { Command = this });
			if (Service.instance == null)
			{
                Logger.AddRecord("Attempt to Execute SendDataCmd with Service.instance == null", Logger.LoggerLevel.WARNING);
				// Completes without sending when there is no service, so the command does not stay
				// pending.
				Complete();
				return;
			}
            Send(data);
        }
	}
}
