/*
 * Converts a location file name and its mask list to and from an AMF object, with the Data
 * property handling both directions. The constructor just passes its argument through the setter.
 */
using Interlace.Amf;
using System.Collections.Generic;

public class MapData
{
    public string locName;
    public List<MaskData> masks;

	public MapData(AmfObject d)
	{
        Data = d;
	}

    public AmfObject Data
    {
        get
        {
            var d = new AmfObject();

            d.Properties["locFileName"] = locName;
            var m = new AmfArray();
            for (int i = 0; i < masks.Count; i++)
            {
                m.DenseElements.Add(masks[i].Data);
            }
            d.Properties["masks"] = m;

            return d;
        }

        set
        {
            // The list is always replaced, so a null value leaves an empty list instead of null,
            // which the getter's loop relies on.
            this.masks = new List<MaskData>();

            if (value == null)
            {
                this.locName = string.Empty;
            }
            else
            {
                var locFileName = (string)value.Properties["locFileName"];
                var o = (AmfArray)value.Properties["masks"];
                this.locName = locFileName;

                masks.Clear();
                for (int i = 0, c = o.DenseElements.Count; i < c; ++i)
                {
                    var arr = o.DenseElements[i] as byte[];
                    // Elements may be raw bytes or AmfObjects. Anything that is not byte[] is cast
                    // to AmfObject, and that cast throws on other types.
                    var md = arr != null ? new MaskData(arr) : new MaskData((AmfObject)o.DenseElements[i]);
                    masks.Add(md);
                }
            }
        }
    }
}
