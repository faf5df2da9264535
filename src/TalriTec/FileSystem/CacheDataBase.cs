/*
 * Wraps an Indexer that maps cached file names to their ux values as text, loaded from AMF bytes
 * and written back through Bytes. The resources flag marks an index whose files FileCache must not
 * delete.
 */
using System;

using UnityEngine;

using Interlace.Amf;

using TalriTec;
using TalriTec.Utils;
using TalriTec.Collections;

namespace TalriTec.FileSystem
{
    public class CacheDataBase
    {
    	private Indexer dataBase;
		public bool resources;	    
		
		public CacheDataBase(byte[] bytes, bool resources)
		{
			this.resources = resources;
			dataBase = new Indexer();
			
			if( bytes != null )
			{
				AssetFile af = new AssetFile();
				af.bytes = bytes;
				af.dataType = DataType.AMF;
				af.Convert();
				
				dataBase.parseAMF(af.amf);
			}
			
		} // constructor;
		
		public byte[] Bytes
		{
			get{ return dataBase.ToBytes(); }
		} // Bytes

		//-----------
		public bool Contains(FileName fileName)
		{
			// Compares as text, so a stored "1500" matches ux 1500.
			return dataBase[fileName.name].ToString() == fileName.ux.ToString();
		} // Contains

		//-----------
		public bool Contains(string name)
		{
			return dataBase.table.ContainsKey(name);
		} // Contains

		//----------
		public object this[string key]
		{
			get{ return dataBase[key]; }
		} // this[key]
		
		//-----------
		public void Add(FileName fileName)
		{
			// Overwrites any earlier ux for the same name.
			dataBase[fileName.name] = fileName.ux.ToString();			
		} // Add
    } // Cache Data Base
}
