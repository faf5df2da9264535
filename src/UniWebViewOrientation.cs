/// <summary>
/// UniWebView orientation.
/// </summary>
public enum UniWebViewOrientation
{
    /// <summary>
    /// The portrait.
    /// </summary>
    Portrait,
    /// <summary>
    /// The land scape.
    /// </summary>
    LandScape,
}
