/*
 * Network service contract with one parameterless Update method.
 */
using Zallanex.DataLayer.GeneratedAmf;
using Interlace.Amf;
using TalriTec.FancyAmf;


namespace Zallanex.Infrastructure
{
  public interface INetworkService
  {
    void Update();
  }
}
