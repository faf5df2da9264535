using System.Xml.Serialization;
using Zallanex.Models;

namespace Zallanex.Infrastructure
{
  public interface ISettingsService
  {
    /// <summary>Settins entity. is always available (cached).</summary>
    LocalSettings LocalSettings { get; }

    void SaveSettings();

    /// <summary>
    /// Takes no arguments, so the implementation decides what the reset restores.
    /// </summary>
    void ResetSettings();
  }

}
