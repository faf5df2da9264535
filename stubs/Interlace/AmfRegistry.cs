// Stand-in for Interlace's Interlace.Amf.AmfRegistry (the class-alias registry; no Interlace; see README).
namespace Interlace.Amf
{
    public class AmfRegistry
    {
        public static AmfRegistry defaultAmfRegistery { get; set; }
    }
}
