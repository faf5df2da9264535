using TalriTec.FancyAmf;
using UnityEngine;

namespace TalriTec.Assets
{
    /// <summary>
    /// An asset holding AMF3 bytes, read into a data class on demand.
    /// </summary>
    public class AmfAsset : ScriptableObject
    {
        [SerializeField]
        private byte[] bytes_;

        public byte[] Bytes
        {
            get { return bytes_; }
        }

        public void Set(byte[] bytes)
        {
            bytes_ = bytes;
        }

        /// <summary>
        /// Deserializes the stored bytes again on every call; nothing is cached here.
        /// </summary>
        public T Get<T>()
        {
            return bytes_.Deserialize<T>();
        }
    }
}
