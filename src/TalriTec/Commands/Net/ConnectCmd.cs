/*
 * Opens the server connection over a TCP socket or over HTTP, and falls back once to the other
 * transport if the first attempt fails. Both paths queue an "enter" SendDataCmd, built from
 * authKeys, on a command queue that this command creates lazily. The socket path completes on the
 * service's connect event, while the HTTP path completes when the enter command is answered. A
 * second failure logs and calls Error.
 */
using System;
using TalriTec.Collections;
using TalriTec.Managers;
using TalriTec.Net;
using TalriTec.Utils;
using Interlace.Amf;

namespace TalriTec.Commands.Net
{
    public class ConnectCmd : Command
    {
        private readonly Indexer enterKeys;

        private readonly Indexer authKeys;

        private Service service;

        /// <summary>
        /// Static, so it picks the first transport for every ConnectCmd.
        /// </summary>
        public static bool defaultSocket = true;

        private CommandQueue queue;
        /// <summary>
        /// Static, so EnterAMF reads the most recent enter command from any instance.
        /// </summary>
        private static SendDataCmd enter;

        private bool firstTry = true;

        public ConnectCmd(Indexer authKeys, Indexer enterKeys)
        {
            this.authKeys = authKeys;
            this.enterKeys = enterKeys;
        }

        /// <summary>
        /// Created on first use and then reused, so the first attempt and the fallback share one
        /// queue.
        /// </summary>
        private CommandQueue Queue
        {
            get
            {
                if (queue == null)
                {
                    queue = CommandManager.AddNewQueue();
                }
                return queue;
            }
        }

        public static AmfArray EnterAMF
        {
            // Throws if no ConnectCmd has prepared an enter command yet, because enter is still
            // null.
            get { return enter.amf; }
        }

        public override void Execute()
        {
            try
            {
                authKeys.Add("cmd", "enter");
                authKeys.Add("platform", PlatformUtility.GetPlatformName());
                if (defaultSocket)
                {
                    PrepeareSocket();
                }
                else
                {
                    PrepeareHTTP();
                }
            }
            catch (Exception e)
            {
                // A failure here is only logged; neither Complete nor Error is called.
                Logger.DumpError(e);
            }
        }

        private void PrepeareSocket()
        {
            Logger.AddRecord("EnterKeys", enterKeys.ToString());
            // A "tcp" entry of the form "host:port" overrides the separate keys, e.g. "game:9000"
            // gives connectionURL "game" and port 9000.
            if (enterKeys["tcp"] == null)
            {
                SocketService.port = (int) enterKeys["port"];
                Service.connectionURL = (string) enterKeys["host"];
            }
            else
            {
                var tcp = enterKeys["tcp"].ToString().Split(new[]{":"}, StringSplitOptions.RemoveEmptyEntries);
                Service.connectionURL = tcp[0];
                SocketService.port = int.Parse(tcp[1]);
            }
            service = new SocketService(Queue);
            service.onFail += OnFail;
            service.onConnect += OnConnect;
            service.ConnectAsync();

            enter = new SendDataCmd(authKeys);
            CommandManager.Add(enter, Queue);
        }

        private void OnConnect()
        {
            // Removing the handler keeps a later connect event from completing the command twice.
            service.onConnect -= OnConnect;
            Complete();
        }

        private void OnFail()
        {
            service.onFail -= OnFail;
            FailConnect();
        }

        private void PrepeareHTTP()
        {
            Service.connectionURL = (string) enterKeys["http"];
            service = new HTTPService(Queue);
            service.onFail += FailConnect;
            // Static flag read by SendDataCmd, which skips socket length framing when it is set.
            Service.isHTTP = true;
            enter = new SendDataCmd(authKeys);
            CommandManager.Add(enter, Queue);
            CommandManager.Add(new DynamicCmd(ConncetHTTPService), Queue);
            // HTTP completion waits for the server's answer to enter rather than a connect event.
            enter.answered += (arg1) => Complete();
        }

        private void ConncetHTTPService()
        {
            service.Connect();
        }

        private void FailConnect()
        {
            // Allows exactly one fallback: with defaultSocket true, a socket failure switches to
            // HTTP, and an HTTP failure then ends in Error.
            if (firstTry)
            {
                firstTry = false;
                if (defaultSocket)
                {
                    PrepeareHTTP();
                }
                else
                {
                    PrepeareSocket();
                }
            }
            else
            {
                LogFailer();
                Error();
            }
        }

        public override void Result()
        {
            // Reports the concrete service type that connected, e.g. SocketService or HTTPService.
            Logger.AddRecord("Connected via " + service.GetType());
        }

        private void LogFailer()
        {
            Logger.AddRecord("Failed to connect");
        }
    }
}
