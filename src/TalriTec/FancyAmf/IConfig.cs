/*
 * Read-only settings: a data URL and path, an Android public key, and AdminkaName.
 */
using System;

namespace TalriTec.FancyAmf
{
  public interface IConfig
  {
    Uri DataUrl { get; }

    string DataPath { get; }

    string AndroidPublicKey { get; }

    string AdminkaName { get; }
  }
}
