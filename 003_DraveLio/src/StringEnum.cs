using System;
using System.Reflection;

public static class StringEnum
{
	/// <summary>
	/// The StringValue of an enum member; null when the member has none.
	/// </summary>
	public static string GetStringValue(Enum _value)
	{
		FieldInfo fi = _value.GetType().GetField(_value.ToString());
		if (fi == null)
			return null;
		StringValueAttribute[] attrs = (StringValueAttribute[])fi.GetCustomAttributes(typeof(StringValueAttribute), false);
		return attrs.Length > 0 ? attrs[0].Value : null;
	}
}
