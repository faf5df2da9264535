/*
 * Tracks outgoing data commands so they can be sent again until the server answers. Every
 * SendDataEvent except ping, enter, saveProfile and getProfile is recorded in the persistence
 * service's NetworkData list and in an in-memory sent set. The command is removed from both when
 * it reports success or failure. After authentication triggers a connect that does not fail,
 * Update resends, at most once a second, the first recorded command not currently marked as sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Collections;
using TalriTec.Commands.Net;
using TalriTec.EventModel;
using TalriTec.Extensions;
using TalriTec.Managers;
using TalriTec.Utils;
using Interlace.Amf;
using Zallanex.Infrastructure;
using Ninject;
using UnityEngine;

namespace Zallanex.Services
{
    public class NetworkService : INetworkService
    {
        [Inject]
        public NetworkService(IAuthentication auth, IPersistenceService persistenceService)
        {
            Authentication = auth;
            Authentication.Authenticating += OnAuthenticating_;

            PersistenceService = persistenceService;

            InternalInit_();
        }

        private IAuthentication Authentication { get; set; }

        private IPersistenceService PersistenceService { get; set; }

        private ConnectCmd Connect { get; set; }

        /// <summary>
        /// Stays false until the connect command finishes without failure; Update does nothing
        /// before that.
        /// </summary>
        private bool Connected { get; set; }

        /// <summary>
		/// Commands which will be send to server with dataContext
		/// </summary>
		private ICollection<AmfArray> NetworkCommands
        {
            get { return PersistenceService.Data.NetworkData; }
        }

        public void Update()
        {
            if (!Connected)
            {
                return;
            }

            // Example: the last check ran at 9.0 and now is 10.2, giving 1.2 > 1, so a check runs;
            // at 9.8 it would wait.
            if (Time.time - lastUpdate_ > updateTime_)
            {
                HandleNetworkTimerElapsed_();
            }
        }

        private void HandleNetworkTimerElapsed_()
        {
            lastUpdate_ = Time.time;

            // Only one command goes out per interval, and commands already marked as sent are
            // skipped until their result removes them.
            NetworkCommands.FirstOpt(IsCommandNotSended)
                .AndThen(SendCommand);
        }

        private bool IsCommandNotSended(AmfArray command)
        {
            return !sendedCommands_.Contains(command);
        }

        private void SendCommand(AmfArray command)
        {
            var sendData = new SendDataCmd(command);
            CommandManager.Add(sendData);
        }

        private void InternalInit_()
        {
            GlobalEvents.GetEvent<SendDataEvent>().Subscribe(OnSendDataEvent_);
        }

        private void OnSendDataEvent_(SendDataEventArgs args)
        {
            var cmd = args.Command;
            var data = cmd.Data["cmd"];

            // Commands of these four kinds are never tracked or resent.
            if (data.Equals("ping") ||
                data.Equals("enter") ||
                data.Equals("saveProfile") ||
                data.Equals("getProfile"))
            {
                return;
            }

            // The Contains check keeps the list free of duplicate entries for the same data; the
            // set ignores duplicates on its own.
            if (!NetworkCommands.Contains(cmd.Data))
            {
                NetworkCommands.Add(cmd.Data);
            }
            sendedCommands_.Add(cmd.Data);

            // Each outcome handler detaches itself before removing the command.
            cmd.onSuccess += OnSendDataSuccess_;
            cmd.onFailure += OnSendDataFailure_;
        }

        private void OnSendDataSuccess_(NetCommand command)
        {
            command.onSuccess -= OnSendDataSuccess_;

            command.As<SendDataCmd>()
                .AndThen(RemoveCommand);
        }

        private void OnSendDataFailure_(NetCommand command)
        {
            command.onFailure -= OnSendDataFailure_;

            // A failed command is removed just like a successful one, so it is not resent.
            command.As<SendDataCmd>()
                .AndThen(RemoveCommand);
        }

        private void RemoveCommand(SendDataCmd command)
        {
            NetworkCommands.Remove(command.Data);
            sendedCommands_.Remove(command.Data);
        }

        private void OnAuthenticating_(object sender, AuthInfo e)
        {
            Connect = new ConnectCmd(new Indexer(e.Amf), new Indexer(e.Amf));
            CommandManager.Add(Connect);
            // Queued right after the connect command so it can read that command's outcome.
            CommandManager.Add(OnConnect_);
        }

        private void OnConnect_()
        {
            if (!Connect.failed)
            {
                Connected = true;
            }
        }

        private const float updateTime_ = 1f;

        private float lastUpdate_;

        /// <summary>
        /// Kept in memory only; NetworkData entries absent from this set count as unsent and can be
        /// resent.
        /// </summary>
        private HashSet<AmfArray> sendedCommands_ = new HashSet<AmfArray>();
    }
}
