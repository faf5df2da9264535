using System.IO;

namespace System.Runtime.Serialization.Formatters.Binary
{
    /// <summary>
    /// Reads the saves of older game versions, written with the BinaryFormatter, through a binder that maps old type names.
    /// </summary>
    public class BinaryFormatter2
    {
        public SerializationBinder Binder { get; set; }

        public object Deserialize(Stream stream)
        {
#pragma warning disable SYSLIB0011
            return new BinaryFormatter { Binder = Binder }.Deserialize(stream);
#pragma warning restore SYSLIB0011
        }
    }
}
