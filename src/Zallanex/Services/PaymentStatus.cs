/*
 * Four payment result codes numbered 0 to 3. TRY_LATER is zero and therefore the default. The enum
 * is internal to its assembly.
 */
using Interlace.Amf;
using UnityEngine;
using TalriTec.Infrastructure;
using TalriTec.FancyAmf;
using TalriTec.JsTree;
using Zallanex.DataLayer.GeneratedAmf;

namespace Zallanex.Services
{
    enum PaymentStatus
    {
        TRY_LATER               = 0,
        OK                      = 1,
        ALREADY_PROCESSED       = 2,
        INVALID                 = 3
    }
}
