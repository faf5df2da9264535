using UnityEngine;

namespace TalriTec.Assets
{
    /// <summary>
    /// An asset holding raw bytes and the path they came from.
    /// </summary>
    public class BinaryAsset : ScriptableObject
    {
        public string filePath;

        [SerializeField]
        private byte[] bytes_;

        public byte[] Bytes
        {
            get { return bytes_; }
            set { bytes_ = value; }
        }

        public string Text
        {
            // Decodes all of the bytes as UTF-8 on each read; with no bytes set, GetString throws.
            get { return System.Text.Encoding.UTF8.GetString(bytes_); }
        }
    }
}
