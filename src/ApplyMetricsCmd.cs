/*
 * Collects metric records into an AMF array that this BaseCommand subclass carries with its
 * command name. Each parameter object becomes one keyed AMF entry.
 */
using TalriTec.Data.Commands;
using Interlace.Amf;

public class ApplyMetricsParams
{
    public string Code { get; set; }

    public int Value { get; set; }

    public int ObjectId { get; set; }

    public double CreateTime { get; set; }
}

public class ApplyMetricsCmd : BaseCommand
{
    public string cmd = "applyMetrics";

    public ApplyMetricsCmd(params ApplyMetricsParams[] metricParams)
    {
        metrics = new AmfArray();

        // With no parameters, metrics stays an empty AmfArray. Each record is added as a dense,
        // index-ordered element, so the input order is kept.
        foreach (var i in metricParams)
        {
            var metric = new AmfArray();
            metric["code"] = i.Code;
            metric["value"] = i.Value;
            metric["objectId"] = i.ObjectId;
            metric["createTime"] = i.CreateTime;

            metrics.DenseElements.Add(metric);
        }
    }

    public AmfArray metrics { get; set; }
}
