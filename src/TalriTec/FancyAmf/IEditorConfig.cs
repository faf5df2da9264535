namespace TalriTec.FancyAmf
{
  /// <summary>Where the room editor's data lies (DataUrl, DataPath), bound apart from the game's IConfig.</summary>
  public interface IEditorConfig : IConfig
  {
  }
}
