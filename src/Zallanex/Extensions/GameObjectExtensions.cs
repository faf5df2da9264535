/*
 * Adds a GameObject extension that returns its transform cast to RectTransform.
 */
namespace Zallanex.Extensions
{
    using UnityEngine;

    /// <summary>
    /// GameObject extensions.
    /// </summary>
    public static class GameObjectExtensions
    {
        public static RectTransform RectTransform(this GameObject go) {
						// The explicit cast throws InvalidCastException when the object has a
						// plain Transform.
						return (RectTransform)go.transform;
				}
    }
}
