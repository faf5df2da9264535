using UnityEngine;

namespace TalriTec.Utils
{
    /// <summary>
    /// RubberDrag - расчитывает растяжение границ.
    /// Растяжение на оси X происходит по формуле:
    /// -1 / (x /  force + 1) * maxRubber + maxRubber
    /// </summary>
    public class RubberDrag
    {
        private readonly RubberDragAxis x;
        private readonly RubberDragAxis y;

        public RubberDrag(Rect bounds, float maxRubber = 1, float force = 1)
        {
            this.x = new RubberDragAxis();
            // Min and max are sorted per axis, so bounds with negative size still work.
            this.x.min = Mathf.Min(bounds.min.x, bounds.max.x);
            this.x.max = Mathf.Max(bounds.min.x, bounds.max.x);

            this.y = new RubberDragAxis();
            this.y.min = Mathf.Min(bounds.min.y, bounds.max.y);
            this.y.max = Mathf.Max(bounds.min.y, bounds.max.y);

            this.MaxRubber = maxRubber;
            this.Force = force;
        }

        /// <summary>
        /// Maximum rubber value
        /// </summary>
        public float MaxRubber
        {
            get
            {
                return this.x.maxRubber;
            }
            // Both axes share one value; the getter reads the x axis only.
            set
            {
                this.x.maxRubber = value;
                this.y.maxRubber = value;
            }
        }

        /// <summary>
        /// Force of drag
        /// </summary>
        public float Force
        {
            get
            {
                return this.x.force;
            }
            // Both axes share one force; the getter reads the x axis only.
            set
            {
                this.x.force = value;
                this.y.force = value;
            }
        }


        /// <summary>
        /// to apply rubber to position
        /// </summary>
        /// <param name="position">old position</param>
        /// <returns>new position</returns>
        public Vector2 Apply(Vector2 position)
        {
            // Each axis is handled on its own; coordinates inside the bounds pass through
            // unchanged.
            return new Vector2(
                this.x.Calc(position.x),
                this.y.Calc(position.y)
                );
        }
    }
    /// <summary>
    /// One axis of the rubber effect: values past min or max are pulled back toward the nearer
    /// edge.
    /// </summary>
    public class RubberDragAxis
    {
        public float min;
        public float max;
        public float maxRubber;
        public float force;

        public RubberDragAxis()
        {
            this.maxRubber = 1f;
            this.force = 1f;
        }

        /// <summary>
        /// return new drag value on rubber curve
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public float Calc(float value)
        {
            if (value < this.min)
            {
                // The overshoot passed to f is always positive on both sides; only the sign of the
                // result differs.
                float abs = -(value - this.min);
                return this.min - this.f(abs);
            }
            if (value > this.max)
            {
                float abs = value - this.max;
                return this.max + this.f(abs);
            }
            return value;
        }

        /// <summary>
        /// rubber equation
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        private float f(float x)
        {
            // Grows from 0 at the edge toward maxRubber without reaching it; with force 1 and
            // maxRubber 1, an overshoot of 1 gives 0.5 and 3 gives 0.75. A larger force stretches
            // more slowly.
            return -1 / ((x / this.force) + 1) * this.maxRubber + this.maxRubber;
        }
    }
}
