// Stand-in for Interlace's Interlace.Amf.AmfTraits (the class name and member names of an AMF3 object; no Interlace; see README).
namespace Interlace.Amf
{
    public class AmfTraits
    {
        public AmfTraits(string className, bool dynamic, string[] memberNames)
        {
            ClassName = className;
            IsDynamic = dynamic;
            MemberNames = memberNames;
        }

        public string ClassName { get; private set; }
        public bool IsDynamic { get; private set; }
        public string[] MemberNames { get; private set; }
    }
}
