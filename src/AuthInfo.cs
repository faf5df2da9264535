/*
 * Event arguments that carry an AMF array to event handlers.
 */
using System;
using Interlace.Amf;

public class AuthInfo : EventArgs
{
    public AuthInfo(AmfArray amf)
    {
        Amf = amf;
    }

    public AmfArray Amf { get; set; }
}
