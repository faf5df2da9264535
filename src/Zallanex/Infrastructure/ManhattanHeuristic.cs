/*
 * Scores paths by Manhattan distance times a fixed step cost; for neighbouring cells that is
 * exactly one step cost.
 */
using UnityEngine;

namespace Zallanex.Infrastructure
{
	public class ManhattanHeuristic : IPathHeuristic
	{
		float stepCost_;

		public ManhattanHeuristic(float stepCost)
		{
			stepCost_ = stepCost;
		}

		public float EstimateCost(Vector2 from, Vector2 to)
		{
			return (Mathf.Abs(to.x - from.x) + Mathf.Abs(to.y - from.y)) * stepCost_;
		}

		public float NeighborDistance(Vector2 from, Vector2 to)
		{
			return EstimateCost(from, to);
		}
	}
}
