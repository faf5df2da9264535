/*
 * Base network service that routes server answers. Dispatch restarts a 30-second silence timer,
 * which queues a PingCmd when it runs out, and forwards each "updates" entry to onProcessUpdate.
 * It then either completes the commands waiting on the answer's seq or publishes the answer as an
 * async message. Subclasses supply Connect, Send and CloseConnection, and the last constructed
 * instance is kept in the static instance field.
 */
namespace TalriTec.Net
{
	using System;
    using System.Net.Sockets;
	using Commands;
	using Commands.Net;
	using TalriTec.Managers;
	using TalriTec.EventModel;
	using Interlace.Amf;
	using TalriTec.Extensions;
	using TalriTec.EventModelUtils;
    using System.Collections.Generic;

    public class Service
    {
		protected static double _startTime = 0;

		protected static double _diffTime = 0;

        public static AmfArray lastAsyncAnswer;
		public static string server;
		public static string auth;
		public static long connectionIP = 0;
		public static string connectionURL = null;
		public static Service instance;

		protected CommandQueue queue;
		protected bool connected = false;
		

		private static readonly float SERV_SILENCE_TIMEOUT = 30f;
		protected WaitCmd _pingWaitCmd = null;
		/// <summary>
		/// Starts with an empty handler, so it can be invoked without a null check.
		/// </summary>
		public static event Action<AmfArray,object> onProcessUpdate = (AmfArray a, object b) => { };

		public Action onConnect;
		public Action onFail;
        public static bool isHTTP = false;

        public Service(CommandQueue queue)
        {
            instance = this;
			this.queue = queue;
			TalriTec.EventModelUtils.OneSceneOnlyEvent<MainUpdate>.GlobalSubscribe(Update);
        }

		public static void SetServerTime(double value)
        {
		}

		virtual public void Connect()
        {
		}
        virtual public void ConnectAsync()
        {
        }
		virtual public void CloseConnection() {
            Logger.AddRecord("Connect is closed", Logger.LoggerLevel.INFO);
			connected = false;
		}
		virtual public void OnApplicationQuit() {
			connected = false;
		}
		virtual public void Send(byte[] data, NetCommand command) {}
		
		virtual public void Get(NetCommand command){}

		/// <summary>
		/// Does nothing while disconnected. The old timer's handler is removed before a new timer
		/// starts, so only the latest timer can queue a ping.
		/// </summary>
		public void ServActivity()
        {
            if (!connected) return;
			if (_pingWaitCmd != null)
                _pingWaitCmd.CommandCompleted.Unsubscribe(OnPingTimerTimeOut);
            _pingWaitCmd = new WaitCmd(SERV_SILENCE_TIMEOUT);
            _pingWaitCmd.CommandCompleted.Subscribe(OnPingTimerTimeOut);
			_pingWaitCmd.Start();
		}

		protected void Dispatch(AmfArray arr)
        {
			bool currentReboot = true;
			ServActivity();
			ParseUpdates((AmfArray)arr["updates"]);
			if (arr.AssociativeElements.ContainsKey("seq"))
            {
                var seq = arr["seq"] != null ? " -seq=" + arr["seq"] : string.Empty;
				Logger.LoggerLevel lvl;
				// A status that is missing or not a bool counts as a fault, just like false, and
				// the error text defaults to empty.
				if (arr["status"] as bool? == currentReboot)
				{
					lvl = Logger.LoggerLevel.RESULT_COMMAND;
				}
				else
				{
					lvl = Logger.LoggerLevel.FAULT_COMMAND;
					var dat = new ServiceResponseErrorEventArgs
					{
						error =
							arr.AssociativeElements.ContainsKey("error")
								? (string)arr.AssociativeElements["error"]
								: string.Empty
					};
					GlobalEvents.GetEvent<ServiceResponseErrorEvent>().Publish(dat);
				}
				Logger.AddRecord(">> RESULT" + seq, arr, lvl);
                // Each command registered under this seq is removed from allCommands, given the
                // answer and marked answered.
                var comIndex = (int)arr.AssociativeElements["seq"];
                foreach (var command in NetCommand.allCommands.Find(comIndex))
                {
                    NetCommand.allCommands.Remove(comIndex);
                    command.amf = arr;

                    command.Answered();
                }
            }
			else
			{
                // An answer without seq is stored in lastAsyncAnswer and then published.
                ServiceAsyncStateEventArgs dat = new ServiceAsyncStateEventArgs();
				dat.amf = arr;
				Logger.AddRecord(">> ASYNC_SERVER_DATA", arr, Logger.LoggerLevel.ASYNC_SERVER_DATA);
				lastAsyncAnswer = arr;
                GlobalEvents.GetEvent<ServiceAsyncStateEvent>().Publish(dat);
			}
			// Hands the "time" entry to TimeUtils.UpdateServerTime through Find and AndThen.
			arr.Find<double>("time").AndThen(TalriTec.Utils.TimeUtils.UpdateServerTime);
		}

        void Update()
        {
        }

        void OnPingTimerTimeOut(Command cmd)
        {
			_pingWaitCmd.CommandCompleted.Unsubscribe(OnPingTimerTimeOut);
			_pingWaitCmd = null;
			// A timer that fires after disconnect is cleared but queues nothing.
			if (!connected) return;
			CommandManager.Add(new PingCmd());
		}

		void ParseUpdates(AmfArray updates)
        {
			// Each dense element is cast to an AmfArray and must supply "path" and "value"
			// entries.
			if (updates == null) return;
			if (updates.DenseElements.Count <= 0) return;

			for (int i =0; i< updates.DenseElements.Count; i++)
			{
				AmfArray update = (AmfArray)updates.DenseElements[i];
				onProcessUpdate((AmfArray)update["path"], update["value"]);
			}
		}

		protected void OnSocketException(SocketException ex)
        {
			ConnectionErrorEventArgs dat = new ConnectionErrorEventArgs();
			dat.error = ex.ToString();
			GlobalEvents.GetEvent<ConnectionErrorEvent>().Publish(dat);
		}
    }
}
