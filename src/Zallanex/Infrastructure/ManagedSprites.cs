/*
 * Holds one read-only sprite name constant, testSprite.
 */
namespace Zallanex.Infrastructure
{
    public static class ManagedSprites
    {
        public static readonly string TestSprite = "testSprite";
    }
}
