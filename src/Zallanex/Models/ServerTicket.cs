/*
 * Server ticket loaded from AMF. Its base64 impact payload is decoded into a method, run once, and
 * the result is reported back with a ResolveTicketCmd.
 */
using TalriTec.Extensions;
using TalriTec.FancyAmf;
using TalriTec.Utils;
using Interlace.Amf;
using System;

namespace Zallanex.Models
{
    [AmfObject]
    public class ServerTicket
    {
        public int id;
        public double createTime;
        public double finishTime;
        public string authorId;
        public string impact;

        public void Resolve()
        {
            // A positive finish time marks the ticket as already resolved, so repeated calls send
            // nothing.
            if (finishTime > 0)
                return;

            // The error text comes from whichever step fails. A decoding failure gives that
            // exception's message, a failed method run gives its error message, and success gives
            // no message.
            var errorMessage = UnpackImpact_(impact).Fold(
                ex => ex.FullMessage(),
                method => method.Invoke().Err.Map(ex => ex.FullMessage()).ValueOrDefault()
            );

            // The finish time is stamped before sending, so the ticket counts as resolved even if
            // Send throws.
            finishTime = TimeUtils.GetCurrentTimestamp();
            var cmd = new ResolveTicketCmd(id, finishTime, errorMessage);
            cmd.Send();
        }

        public override string ToString()
        {
            return string.Format("[Ticket: id={0}, createTime={1}, finishTime={2}, authorId={3}, impact={4}]", id, createTime, finishTime, authorId, impact);
        }

        /// <summary>
        /// Deserialization failures are returned inside the Try instead of thrown.
        /// </summary>
        public static Try<ServerTicket> Create(AmfArray amf)
        {
            return Try.Invoke(() => { return FancyAmf.Deserialize<ServerTicket>(amf); });
        }

        private Try<JsTreeMethod> UnpackImpact_(string impactData)
        {
            // Base64 decoding, AMF reading, the cast and method deserialization all run inside
            // Try, so a failure at any of these steps becomes an error value.
            return Try.Invoke(() =>
            {
                var amf = (AmfArray)AmfReader.Read(Convert.FromBase64String(impactData));
                var method = FancyAmf.DeserializeJsTreeMethod(amf);
                return method;
            });
        }
    }
}
