using TalriTec.Infrastructure;

namespace Zallanex.Infrastructure
{
    /// <summary>
    /// Asset manager of the room editor's data, bound apart from the game's IAssetManager
    /// </summary>
    public interface IEditorAssetManager : IAssetManager
    {
    }
}
