namespace TalriTec.FileSystem
{
	// What the bytes of an AssetFile hold, and so what Convert makes of them.
	public enum DataType
	{
		AMF,
		String,
		Texture,
		/// <summary>
		/// Bundle has no case in AssetFile.Convert.
		/// </summary>
		Bundle
	}
}
