/*
 * File record extended with a visual id and a lightmap flag.
 */
using UnityEngine;
using System;

namespace TalriTec.Data {
	[Obsolete]
	public class TextureData : FileData {
	
		public int visualID;
		public bool isLightmap;
	}
}
