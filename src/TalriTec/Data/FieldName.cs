/*
 * Attribute overriding the key name under which a field or property is serialized.
 */
using UnityEngine;
using System;

namespace TalriTec.Data {
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public class FieldName : Attribute {
		
		public string name;

		public FieldName (string name) {
			this.name = name;
		}
		
	}
}
