/*
 * Declares an empty class with only a parameterless constructor and no state.
 */
namespace AssemblyCSharp
{
    public class SpriteResoultionManager
    {
        public SpriteResoultionManager()
        {
        }
    }
}
