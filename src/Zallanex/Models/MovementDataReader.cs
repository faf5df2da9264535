/*
 * Builds a LocationMasks collection of movement masks from either a JSON grid or an AMF file. Each
 * parse replaces Masks with a fresh collection. Each mask keeps a square bool grid of subdivs by
 * subdivs cells, indexed as fills[column, row]. ToString writes the parsed result out as text and
 * needs a parse first, because Masks is null until then.
 */
using System;
using System.Text;
using Interlace.Amf;

namespace Zallanex.Models
{
    using DataLayer.Amf;

    public class MovementDataReader
    {
        public LocationMasks Masks { get; private set; }

        public MovementDataReader()
        {
        }

        public void ParseJSON(string jsonSource)
        {
            this.Masks = new LocationMasks();

            JSONObject json = new JSONObject(jsonSource, false);
            int x = 0;
            int y = 0;
            json.GetField(ref x, "sizeX");
            json.GetField(ref y, "sizeY");

            MovementMask mask = new MovementMask();
            mask.id = 0;
            mask.name = "XopLLla9Ia MacKa";
            mask.color = 0;
            // The JSON form yields a single mask sized by the larger dimension. Example: sizeX 10
            // and sizeY 6 give subdivs 10, a height of 10*128*0.25 = 320 and a width of
            // 10*256*0.25 = 640.
            mask.subdivs = Math.Max(x, y);
            mask.height = (int)(mask.subdivs * 128 * 0.25f);
            mask.width = (int)(mask.subdivs * 256 * 0.25f);
            mask.x = 0 ;
            mask.y = 0;
            
            var jsonArray = json["map"].list;

            // Only the first sizeX columns of the first sizeY rows are set; the other cells stay
            // false. The map list is row-major and needs at least sizeX*sizeY entries; an entry
            // counts as filled when its number equals 1.
            mask.fills = new bool[mask.subdivs, mask.subdivs];
            for (int i = 0; i < y; ++i)
            {
                for (int j = 0; j < x; ++j)
                {
                    int ind = i * x + j;
                    mask.fills[j, i] = (jsonArray[ind].f == 1);
                }
            }

            this.Masks.Masks.Add(mask.id, mask);
        }

        /// <summary>
        ///     Parses the ActionScript3.0 .amf file.
        /// </summary>
        /// <param name="data">The contens of asww file.</param>
        public void ParseAMF(byte[] data)
        {
            this.Masks = new LocationMasks();

            var root = AmfReader.Read(data) as AmfObject;

            // Anything other than an AMF object at the root is rejected.
            if ( root == null )
            {
                throw new System.ArgumentException( "data" );
            }

            this.Masks.locFileName = (string)root.Properties["locFileName"];
            var masks = root.Properties["masks"] as AmfArray;

            // Without a masks array, only the location file name is kept.
            if ( masks == null )
            {
                return;
            }

            for ( int i = 0, c = masks.DenseElements.Count; i < c; ++i )
            {
                // Each array element is a separately AMF-encoded byte array; elements that don't
                // decode to an object are skipped.
                var maskContents = (byte[])masks.DenseElements[i];
                var maskObject = AmfReader.Read(maskContents) as AmfObject;

                if (maskObject == null)
                {
                    continue;
                }

                var mask = new MovementMask ();
                mask.id         = (int)maskObject.Properties["id"];
                mask.name       = (string)maskObject.Properties["name"];
                mask.color      = (int)maskObject.Properties["color"];
                mask.height     = (int)maskObject.Properties["height"];
                mask.width      = (int)maskObject.Properties["width"];
                mask.subdivs    = (int)maskObject.Properties["subdivs"];
                mask.xMax       = mask.subdivs;
                mask.yMax       = mask.subdivs;
                mask.x          = (int)maskObject.Properties["x"];
                mask.y          = (int)maskObject.Properties["y"];

                var fills = (string)maskObject.Properties["fills"];

                mask.fills = new bool[mask.subdivs, mask.subdivs];
                for (int k = 0; k < mask.fills.Length; ++k)
                {
                    int line = (k / mask.subdivs);
                    int index = (k % mask.subdivs);

                    mask.fills[index, line] = (fills[k] == '1');
                }

                this.Masks.Masks.Add(mask.id, mask);
            }
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("locFileName = {0}\n", this.Masks.locFileName);
            foreach ( var mask in this.Masks.Masks.Values )
            {
                sb.AppendFormat("  mask {0} - {1}\n", mask.id, mask.name);
                sb.AppendFormat("    color = {0}\n", mask.color);
                sb.AppendFormat("    fills = {0}\n", mask.fills);
                sb.AppendFormat("    width = {0}\n", mask.width);
                sb.AppendFormat("    height = {0}\n", mask.height);
                sb.AppendFormat("    x = {0}\n", mask.x);
                sb.AppendFormat("    y = {0}\n", mask.y);
                sb.AppendFormat("    mask:\n");
                for ( int i = 0; i < mask.subdivs; ++i )
                {
                    sb.Append("      ");
                    for ( int j = 0; j < mask.subdivs; ++j )
                    {
                        // '-' marks a filled cell and '+' an empty one.
                        sb.Append(mask.fills[i,j] ? "-" : "+");
                    }
                    sb.Append("\n");
                }
            }

            return sb.ToString();
        }

    }

}
