/*
 * Holds one rectangular mask: name, color, position, size, and a square grid of subdivs by subdivs
 * cells with one character per cell in fills. All three constructors go through Build, which takes
 * the next number from a static counter as the id. An AmfObject passed in, or one read from bytes,
 * fills the fields; without one, defaults are used. Data copies the fields into a new AmfObject
 * and back, and isEqual compares ids only.
 */
using System;
using Interlace.Amf;

public class MaskData
{
    public string name;
    public int color;
    public float x, y, width, height;
    public int subdivs;
    public string fills;
    int _id;
    AmfObject data;

    public MaskData(byte[] bytes)
    {
        AmfObject o = (AmfObject)AmfReader.Read(bytes);
        Build(o);
    }

	public MaskData(AmfObject data = null)
    {
        Build( data );
	}

    private static int _globalIdCounter = 0;
    public int ID
    {
        get { return _id; }
    }

    public AmfObject Data
    {
        get
        {
            var d = new AmfObject();
            d.Properties["id"] = _id;
            d.Properties["name"] = name;
            d.Properties["color"] = color;
            d.Properties["x"] = x;
            d.Properties["y"] = y;
            d.Properties["width"] = width;
            d.Properties["height"] = height;
            d.Properties["subdivs"] = subdivs;
            d.Properties["fills"] = fills;
            return d;
        }

        set
        {
            // The (int) and (string) casts need values of exactly that boxed type, while x, y,
            // width and height go through Convert.ToSingle and take any numeric type; the stored
            // id replaces the one Build just counted, though the counter has still advanced.
            _id = (int)value.Properties["id"];
            name = (string)value.Properties["name"];
            color = (int)value.Properties["color"];
            x = Convert.ToSingle(value.Properties["x"]);
            y = Convert.ToSingle(value.Properties["y"]);
            width = Convert.ToSingle(value.Properties["width"]);
            height = Convert.ToSingle(value.Properties["height"]);
            subdivs = (int)value.Properties["subdivs"];
            fills = (string)value.Properties["fills"];
        }
    }

    private string translate()
    {
        return "undefined";
    }

    private void Build(AmfObject data = null)
    {
        _id = _globalIdCounter++;

        if (data != null)
        {
            this.Data = data;
        }
        else
        {
            name = translate();
            color = 0;
            width = 640;
            height = 320;
            subdivs = 7;
            fills = string.Empty;

            // With the default subdivs of 7 the loop runs 49 times, so fills becomes 49 zeros.
            for (int i = 0, c = subdivs * subdivs; i < c; ++i)
            {
                fills += "0";
            }
        }
    }

    public override string ToString()
    {
        return "[MaskData " + this.name + " " + this.subdivs + "x" + this.subdivs + "]";
    }

    public bool isEqual(MaskData toCompare)
    {
        return this._id == toCompare.ID;
    }

    public float Coeff
	{
		get
		{
			// With the defaults, 320 / 640 gives 0.5. This is float division, so a zero width
			// gives infinity or NaN rather than an exception.
			return height / width;
		}
	}
}
