using System;

/// <summary>
/// Gives an enum member a string value, read back by StringEnum.GetStringValue.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class StringValueAttribute : Attribute
{
	private readonly string m_strValue;

	public StringValueAttribute(string _value)
	{
		m_strValue = _value;
	}

	public string Value
	{
		get { return m_strValue; }
	}
}
