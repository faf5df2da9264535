using System.Collections.Generic;

namespace Interlace.Amf
{
  /// <summary>
  /// This interface is used for specifying client ActionScript classes and mapping them to the C# classes using the AMF protocol.
  /// It is recommended that two classes (e.g. AmfClassDescriptor+SimpleObject) are used to handle both serialization and
  /// deserialization of C# classes into the appropriate AMF structures.
  /// </summary>
  public interface IAmfClassDescriptor
  {
    /// <summary>
    /// Gets the full name of the client-side ActionScript class for which this class deserializes.
    /// </summary>
    string Alias { get; }

    /// <summary>
    /// Instantiates the client-side ActionScript class object into the C# class.
    /// </summary>
    /// <returns></returns>
    object BeginDeserialization(AmfTraits traits);

    /// <summary>
    /// Finishes instantiating the client-side ActionScript class object to C# class object by assigning the previously deserialized value from its given
    /// <see cref="AmfTraits"/> its static and dynamic members into the appropiate C# object members.
    /// </summary>
    /// <remarks>
    /// All members of the deserialized object are first provided within their appropriate dictionaries as strings, and then must be
    /// manually assigned to the object's static/dynamic members by the programmer.
    /// </remarks>
    void EndDeserialization(AmfTraits traits, object deserializingTo, IDictionary<string, object> staticMembers,
                            IDictionary<string, object> dynamicMembers);

    /// <summary>
    /// Serializes the object's data into 3 objects: its <see cref="AmfTraits"/>, its static/dynamic members.
    /// </summary>
    /// <.no>
    /// Although AMF supports object references for pass-by-reference values, they are not yet supported by the reference implementation,
    /// thus are not validly supported by this implementation yet.
    /// </.no>
    void SerializeObject(object value, out AmfTraits traits, out IDictionary<string, object> staticMembers,
                         out IDictionary<string, object> dynamicMembers);
  }
}
