using System;

/// <summary>Marks an int field that holds the value of an enum, as ActiveGUIControl.identifier does.</summary>
[AttributeUsage(AttributeTargets.Field)]
public class EnumValueAttribute : Attribute
{
}
