/*
 * Implementers fill their own state from an AMF array.
 */
using Interlace.Amf;

namespace TalriTec.FancyAmf
{
  public interface IDeserializable
  {
    void Deserialize(AmfArray amf);
  }
}
