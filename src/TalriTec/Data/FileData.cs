/*
 * Serializable file record with id, title, texture names and file reference.
 */
using UnityEngine;
using System;

namespace TalriTec.Data {
	[Serializable]
	public class FileData {
	
		public int id;
		public string title;
		public string[] textures;
		public string file;

		public override string ToString () {
			return title;
		}
	}
}
