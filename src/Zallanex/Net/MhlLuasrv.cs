/*
 * Turns server model changes into client actions. When a user model arrives, it wires up ticket
 * handling. Time-cheat counter updates from the events node are republished on the event
 * aggregator. Each ticket model, whether it is already in the collection or added later, becomes a
 * ServerTicket for TicketService. The handlers use the injected properties, which Ninject sets
 * only after the constructor has made its subscriptions.
 */
namespace Zallanex.Net {
  using System;
  using System.Collections.Generic;
  using JetBrains.Annotations;
  using TalriTec.EventModel;
  using TalriTec.Extensions;
  using TalriTec.Infrastructure;
  using TalriTec.LuasrvMod;
  using Zallanex.Events;
  using Zallanex.Infrastructure;
  using Zallanex.Models;
  using Zallanex.Services;
  using Ninject;

  public class MhlLuasrv : BaseLuasrv {
    public MhlLuasrv() {
      root.Subscribe("new:user", OnNewUser_);
      RegisterEvents_();
    }

    [Inject]
    [UsedImplicitly]
    IEventAggregator eventAggregator { get; set; }

    [Inject]
    [UsedImplicitly]
    IPersistenceService PersistenceService { get; set; }

    [Inject]
    [UsedImplicitly]
    TicketService TicketService { get; set; }

    void RegisterEvents_() {
      var events = (LuasrvEvents) root["events"];
      events.Subscribe("new:timeCheatCounter", OnTimeCheatCounterUpdate);
    }

    /// <summary>
    /// Covers a ticketsCL that is already present, which is processed and subscribed here, and one
    /// that arrives later through new:ticketsCL. RegisterCL_ returns early on null, so a user
    /// without tickets only waits for new:ticketsCL.
    /// </summary>
    void OnNewUser_(LuasrvModel model, object oldValue) {
      Logger.AddRecord("OnNewUser", model, Logger.LoggerLevel.SPECIAL);

      model.Subscribe("new:ticketsCL", OnTicketsCL_);

      var cl = model.GetCL("ticketsCL");
      if (cl != null) {
        ProcessTickets_(cl.GetModels());
      }
      
      RegisterCL_(
        cl,
        onNew: OnTicketNew_
      );
    }

    void ProcessTickets_(IEnumerable<LuasrvModel> tickets) {
      foreach (var ticketModel in tickets) {
        OnTicketNew_(ticketModel, oldValue: null);
      }
    }

    /// <summary>
    /// Builds a ServerTicket from the model and hands its Ok result to TicketService.ResolveTicket
    /// through AndThen.
    /// </summary>
    void OnTicketNew_(LuasrvModel model, object oldValue) {
      ServerTicket.Create(model)
        .Ok
        .AndThen(TicketService.ResolveTicket);
    }

    void OnTicketsCL_(LuasrvModel model, object oldValue) {
      var ticketsCL = (LuasrvCollection) model;
      ProcessTickets_(ticketsCL.GetModels());
      RegisterCL_(
        ticketsCL,
        onNew: OnTicketNew_
      );
    }

    /// <summary>
    /// The value is read with as int?, so a missing value or one of another type, such as a boxed
    /// long or double, gives null. That case is logged and not published.
    /// </summary>
    void OnTimeCheatCounterUpdate(LuasrvModel model, object oldValue) {
      var cheatCounter = model["timeCheatCounter"] as int?;
      if (cheatCounter == null) {
        Logger.AddRecord("[update:timeCheatCounter] timeCheatCounter must by an integer!", Logger.LoggerLevel.ERROR);
        return;
      }

      var evtArgs = new TimeCheatCounterUpdatedEventArgs(cheatCounter.Value);
      eventAggregator.GetEvent<TimeCheatCounterUpdatedEvent>().Publish(evtArgs);
    }

    /// <summary>
    /// Update handlers are bound per model id, as UPDATE:id, only for models present at call time.
    /// Models added later get no update handler from this call. A null collection subscribes
    /// nothing.
    /// </summary>
    void RegisterCL_(
      LuasrvCollection collection, 
      Action<LuasrvModel, object> onNew = null, 
      Action<LuasrvModel, object> onUpdate = null, 
      Action<LuasrvModel, object> onRemove = null
    ) {
      if (collection == null) {
        return;
      }

      if (onNew != null) {
        collection.Subscribe(LuasrvConstants.NEW, onNew);
      }

      if (onRemove != null) {
        collection.Subscribe(LuasrvConstants.REMOVE, onRemove);
      }

      if (onUpdate != null) {
        var models = collection.GetModels();
        foreach (var model in models) {
          collection.Subscribe(LuasrvConstants.UPDATE + ":" + model["id"], onUpdate);
        }
      }
    }
  }
}
