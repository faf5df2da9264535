/*
 * Names a source field and an optional target field; the one-argument form sets ToField to
 * string.Empty.
 */
using System;

namespace TalriTec.FancyAmf
{
	public class ForeignKeyAttribute : Attribute
	{
		public ForeignKeyAttribute(string fromField)
			: this(fromField, string.Empty)
		{
		}

		public ForeignKeyAttribute(string fromField, string toField)
		{
			FromField = fromField;
			ToField = toField;
		}

		public string FromField { get; private set; }
		public string ToField { get; private set; }
	}
}
