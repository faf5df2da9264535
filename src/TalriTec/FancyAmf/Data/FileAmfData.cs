/*
 * Plain AMF-mapped record carrying an mtime field and a size field.
 */
using Interlace.Amf;

namespace TalriTec.FancyAmf.Data
{
	[AmfObject]
	public class File
	{
		public double mtime;
		public int size;
	}
}
