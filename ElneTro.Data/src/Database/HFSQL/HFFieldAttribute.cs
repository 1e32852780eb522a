/*
 * Marks a property with the database field name it maps to, and with whether that field is an
 * identity.
 */
using System.Data.Common;
using System;

namespace ElneTro.Data.Database.HFSQL;

[AttributeUsage(AttributeTargets.Property)]
public class HFFieldAttribute : Attribute
{
	public HFFieldAttribute(string fieldName)
	{
		FieldName = fieldName;
	}

	public bool IsIdentity { get; set; }
	public string FieldName { get; }
}
