/*
 * Queues server tickets and resolves them one at a time, at most about once per second, after the
 * playfield-loaded event has fired. The constructor seeds the queue from persisted tickets whose
 * finishTime is zero or less, oldest createTime first. Update must be called repeatedly by an
 * owner, and it does nothing until the service is ready.
 */
using System.Collections.Generic;
using System.Linq;
using TalriTec.EventModel;
using TalriTec.Extensions;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Zallanex.Infrastructure;
using Zallanex.Models;
using Ninject;
using UnityEngine;

namespace Zallanex.Services
{
	public class TicketService
	{
		const float updateTime_ = 1.0f;

		float lastUpdate_ = 0;

		[Inject]
		public TicketService(IEventAggregator eventAggregator, IPersistenceService persistenceService)
		{
			EventAggregator = eventAggregator;
			PersistenceService = persistenceService;
			eventAggregator.GetEvent<PlayfieldLoadedEvent>().Subscribe(OnGameStarted_);
			TicketsQueue = new Queue<ServerTicket>(from ticket in PlayerTickets.Values where ticket.finishTime <= 0 orderby ticket.createTime select ticket);
		}

		private IEventAggregator EventAggregator { get; set; }
		private IPersistenceService PersistenceService { get; set; }
		private Queue<ServerTicket> TicketsQueue { get; set; }
		private bool IsReady { get; set; }
		private Dictionary<int, ServerTicket> PlayerTickets { get { return PersistenceService.Data.ServerTickets; } }

		public void ResolveTicket(ServerTicket ticket)
		{
			// Tickets are unique by id, so a repeated id is ignored. A new ticket goes into the
			// persisted dictionary and the queue, with no flush here.
			if (PlayerTickets.ContainsKey(ticket.id))
			{
				return;
			}
			PlayerTickets.Add(ticket.id, ticket);
			TicketsQueue.Enqueue(ticket);
		}

		public void Update()
		{
			if (!IsReady)
			{
				return;
			}
			float currentTime = Time.time;
			// At least a full second must pass since the last accepted call. Because lastUpdate_
			// starts at 0, the first accepted call comes once Time.time exceeds 1.
			if (currentTime - lastUpdate_ <= updateTime_)
			{
				return;
			}
			// The timestamp moves even when the queue is empty, so an idle check also restarts the
			// interval.
			lastUpdate_ = currentTime;
			if (TicketsQueue.IsEmpty())
			{
				return;
			}
			ServerTicket ticket = TicketsQueue.Dequeue();
			ticket.Resolve();
		}

		void OnGameStarted_(PlayfieldLoadedEventArgs obj)
		{
			// Unsubscribes after the first event, so readiness is set once and stays set.
			EventAggregator.GetEvent<PlayfieldLoadedEvent>().Unsubscribe(OnGameStarted_);
			IsReady = true;
		}

	}
}
