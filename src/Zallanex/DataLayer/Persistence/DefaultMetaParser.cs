/*
 * A pass-through parser whose Parse returns the input array unchanged. The method is virtual so
 * subclasses can reshape the data, and Key is not read by this class.
 */
using Interlace.Amf;
using Zallanex.Services;
using Zallanex.Infrastructure;

namespace Zallanex.DataLayer.Persistence
{
    public class DefaultMetaParser
    {
        public DefaultMetaParser()
        {
        }

        public virtual AmfArray Parse(AmfArray source)
        {
            return source;
        }

        public string Key { get; set; }
    }
}
