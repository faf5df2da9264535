/*
 * Data shapes for a cache info file: each entry records a size, and CacheInfo maps string keys to
 * entries loaded from "cacheinfo.amf".
 */
namespace TalriTec.FancyAmf
{
    using System.Collections.Generic;

    [AmfObject]
    public class CacheEntry
    {
        public CacheEntry()
        {
        }

        public int Size
        {
            get;
            set;
        }
    }

    [AmfObject("cacheinfo.amf")]
    public class CacheInfo
    {
        public CacheInfo()
        {
        }

        [AmfDictionary(IsRoot = true)]
        public Dictionary<string, CacheEntry> CacheEntries { get; set; }
    }
}
