/*
 * Collects metric records in memory and uploads them in batches, about once a second, through a
 * dedicated command queue. Player stat changes flagged for metrics become records tagged with the
 * owning actor's id. Applied steps skip the buffer and are sent straight away as their own
 * command. The constructor wires both event subscriptions and starts the upload loop, so sending
 * begins as soon as the service exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriTec.Collections;
using TalriTec.Commands;
using TalriTec.Commands.Net;
using TalriTec.EventModel;
using TalriTec.Extensions;
using TalriTec.Managers;
using TalriTec.Utils;
using Zallanex.Commands;
using Zallanex.DataLayer.GeneratedAmf;
using Zallanex.Events;
using Ninject;
using UnityEngine;

public class MetricsService
{
    [Inject]
    public MetricsService(IEventAggregator eventAggregator, ZallanexAmfTestDataContext dataContext)
    {
        EventAggregator = eventAggregator;
        DataContext = dataContext;

        MetricsQueue = CommandManager.AddNewQueue();

        EventAggregator.GetEvent<PlayerStatChangedEvent>().Subscribe(OnPlayerStatChanged_);
        EventAggregator.GetEvent<ApplyStepsEvent>().Subscribe(OnApplySteps_);

        StartSendMetrics();
    }

    private IEventAggregator EventAggregator { get; set; }

    private ZallanexAmfTestDataContext DataContext { get; set; }

    private CommandQueue MetricsQueue { get; set; }

    /// <summary>
    /// Buffer between uploads: ApplyMetric fills it and StartSendMetrics empties it after each
    /// batch is sent.
    /// </summary>
    private List<ApplyMetricsParams> _metrics = new List<ApplyMetricsParams>();

    public void ApplyMetric(string code, int value, int objectId)
    {
		_metrics.Add(
            new ApplyMetricsParams()
            {
                ObjectId = objectId,
                Code = code,
                Value = value,
                CreateTime = TimeUtils.GetCurrentTimestamp()
            });
	}

    /// <summary>
    /// Sends everything buffered as one command, then enqueues a one-second wait followed by
    /// itself, so it repeats while the queue runs. Example: three ApplyMetric calls within one
    /// interval become one ApplyMetricsCmd with three entries.
    /// </summary>
    private void StartSendMetrics()
    {
        if (!_metrics.IsEmpty())
        {
            var param = _metrics.ToArray();
            var uploadMetric = new ApplyMetricsCmd(param);
            uploadMetric.Send();
            _metrics.Clear();
        }

        MetricsQueue.Add<WaitCmd>(new WaitCmd(1f));
        MetricsQueue.Add(StartSendMetrics);
    }

    private void OnPlayerStatChanged_(PlayerStatChangedEventArgs args)
    {
        if (!args.Attribute.Statistic.sendMetrics)
        {
            return;
        }

        // If no actor matches the owner id, the default value is used, so the metric is still
        // recorded.
        var objId = (DataContext.actors.Find(args.Attribute.OwnerId)
            .Map(act => act.id))
            .ValueOrDefault();

        ApplyMetric(args.Attribute.Code, args.Diff, objId);
    }

    private void OnApplySteps_(ApplyStepsEventArgs obj)
    {
        var command = new ApplyStepsCmd(obj.StepIds, obj.CreateTime, obj.Level);
        command.Send();
    }
}
