/*
 * Path cost functions: estimated cost and neighbor distance between two Vector2 points.
 */
using UnityEngine;
using System.Linq;

namespace Zallanex.Infrastructure
{
	public interface IPathHeuristic
	{
		float EstimateCost(Vector2 from, Vector2 to);

		float NeighborDistance(Vector2 from, Vector2 to);
	}
}
