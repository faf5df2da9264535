/*
 * Holds one loaded file: its raw bytes, load flags and the forms it can be turned into, plus
 * static helpers that read streams and parse AMF. Convert picks the output from dataType and
 * writes stringAnswer, amf or texture. Parse can strip a four-byte big-endian length prefix before
 * handing the payload to AmfReader, and TryParse wraps it. Destroy releases the asset bundle and
 * clears the converted data.
 */
using System;
using System.Text;
using System.IO;
using Interlace.Amf;
using TalriTec;
using UnityEngine;
using TalriTec.Commands.FileSystem;

namespace TalriTec.FileSystem
{

	[Serializable]
	public class AssetFile
	{
		private const int BUFFER_SIZE = 2048;
		/// <summary>
		/// One static buffer shared by every ToBytes call.
		/// </summary>
		private static byte[] buffer = new byte[BUFFER_SIZE];

		public FileName name;

		//########################
		public DataType dataType = DataType.AMF;
		
		//########################
		public byte[] bytes;
		public bool loaded = false;
		public bool loadedFromCache = false;
		
		public ConvertBundleCmd convertBundleCmd;
		//#########################
		public AmfArray amf;
		//#########################
		public string stringAnswer;
		//#########################
		public UnityEngine.Object bundle;
		//#########################
		public AssetBundle assetBundle;
		//#########################
		public Texture2D texture;
		//#########################
		public LoadFileCmd loadFile;
	    //#########################


		public AssetFile(FileName name)
		{
			this.name = name;
		}
		public AssetFile()
		{
			name = new FileName();
		}


		// ----------
		public GameObject Instantiate()
		{
			return (GameObject)GameObject.Instantiate(bundle);
		}
		
		public void Convert()
		{
			Convert(bytes);
		}
		// ----------
		public void Convert(byte[] data)
		{
			// A DataType without a case here leaves all fields unchanged.
			switch(dataType)
			{
				case DataType.String:
					stringAnswer = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				break;
				case DataType.AMF:
					// No length prefix is expected here, and on failure amf ends up null.
					TryParse(bytes, false, out amf);
				break;
				case DataType.Texture:
					// Creates a 1x1 placeholder that LoadImage resizes to the decoded image.
					texture = new Texture2D(1,1);
					texture.LoadImage(bytes);
				break;
			}
		}
		
		//-----------
		public static byte[] ToBytes(Stream stream)
		{
			// Copies in BUFFER_SIZE chunks until Read returns 0. Disposing the BinaryReader also
			// closes the given stream.
			byte[] result;
			using (var destination = new MemoryStream())
			{
				using (var binaryReader = new BinaryReader(stream))
				{
					int count;
					while ((count = binaryReader.Read(buffer, 0, BUFFER_SIZE)) > 0)
					{
						destination.Write(buffer, 0, count);
					}
				}
				result = destination.ToArray();
			}
			return result;

		}

		public static AmfArray Parse(byte[] data)
		{
			return Parse(data, true);
		}
		//-----------
		public static bool TryParse(byte[] data, bool extractSize, out AmfArray amfArray)
		{
			// Parse catches reader errors itself and returns null, so true can still come with a
			// null array. False comes only from exceptions that escape Parse.
			bool result = false;
			
			try
			{
				
			amfArray = Parse(data, extractSize);
			result = true;
			}
			catch (Exception ex)
			{
				Logger.AddRecord("Parse AMF failed", ex);
				amfArray = null;
			}
			return result;
		}
		//-----------
		public static AmfArray Parse(byte[] data, bool extractSize)
		{
			if (data.Length > 0)
			{
				try
				{
					if (extractSize)
					{
						//extracting size:
						byte[] dataABS = new byte[4];
						Array.Copy(data, 0, dataABS, 0, 4);
						Array.Reverse(dataABS);
						int dataSize = BitConverter.ToInt32(dataABS, 0);

						//extracting bytes:
						if (dataSize > 0)
						{
							byte[] abytes = new byte[dataSize];

							if (data.Length < dataSize)
							{
								Logger.AddRecord("cannot parse amf.\nSize is incorrect!");
							}
							else
							{
								Array.Copy(data, 4, abytes, 0, dataSize);
							
								//reading data
								var amfData = AmfReader.Read(abytes);
								if (amfData != null)
								{
									return (AmfArray)amfData;
								}
								else
								{
									Logger.AddRecord("cannot parse amf");
								}	
							}
						}
						else
						{
							Logger.AddRecord("data is empty bytes");
						}
					}
					else
					{
						var amfData = AmfReader.Read(data);
						if (amfData != null)
						{
							return (AmfArray)amfData;
						}

					} // exract size
				}
				catch (Exception ex)
				{
					Logger.DumpError(ex);
					Logger.AddRecord("data is " + data.Length + " bytes long", Logger.LoggerLevel.INFO);
				}	
			}
			// Reached for empty data, a non-positive size, a null read or a caught error.
			return null;
		}// Parse
		
		public void Destroy()
		{
			if (convertBundleCmd != null)
			{
				convertBundleCmd.Destroy();
			}

			if(assetBundle != null)
			{
				// Unload(true) also destroys objects loaded from the bundle.
				assetBundle.Unload(true);
				UnityEngine.Object.DestroyImmediate(assetBundle);
				assetBundle = null;
			}
			
			bytes = null;
			loaded = false;
			amf = null;
			bundle = null;
			stringAnswer = null;
		}

		public override string ToString()
		{
			return string.Format("[AssetFile is " + (loaded ? "": "not ") + "loaded]");
		}
		// - - - - - - - - - - - - - - - -
	}
}
