/*
 * Holds a rectangular movement mask with position, size, colour and a boolean fill grid, reporting
 * subdivs as both grid extents.
 */
namespace Zallanex.DataLayer.Amf
{
    public class MovementMask
    {
        public MovementMask()
        {
        }
        public int id { get; set; }

        public string name { get; set; }

        public int color { get; set; }

        public int x { get; set; }

        public int y { get; set; }

        public int width { get; set; }

        public int height { get; set; }

        /// <summary>
        /// Reads return subdivs and writes are discarded, so xMax and yMax always equal subdivs.
        /// </summary>
        public int xMax
        {
            get { return subdivs; }
            set { }
        }

        public int yMax
        {
            get { return subdivs; }
            set { }
        }

        public int subdivs { get; set; }

        public bool[,] fills
        {
            get; set;
        }

        /// <summary>
        /// Height over width: 50 by 200 gives 0.25; a zero width gives infinity or NaN.
        /// </summary>
        public float Coefficient 
        {
            get {return (float) height / (float) width;}
        }
    }
}
