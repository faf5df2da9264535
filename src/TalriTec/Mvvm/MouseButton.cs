namespace TalriTec.Mvvm
{
  /// <summary>
  /// The handler gets the raising ViewModelBase first, then the mouse event arguments.
  /// </summary>
  public delegate void MouseInputEventHandler(ViewModelBase control, MouseEventArgs args);

  /// <summary> Defines pointer input types.</summary>
  public enum MouseButton
  {
    /// <summary> None. </summary>
    None = 0,
    /// <summary> Left Mouse Button. </summary>
    Left = 1,
    /// <summary> Right Mouse Button. </summary>
    Right = 2,
    /// <summary> Middle Mouse Button. </summary>
    Middle = 4,
  }
}
