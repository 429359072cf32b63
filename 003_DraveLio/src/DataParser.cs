using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base of the table parsers: a subclass gets each row as its column names and values
/// (detailParsing) and each problem as a message (errorProcess).
/// </summary>
public class DataParser
{
	public DataParser()
	{
	}

	protected virtual void errorProcess(string _strErrMsg)
	{
	}

	/// <summary>
	/// One row: _strKeys[i] names the column of _strValues[i].
	/// </summary>
	protected virtual void detailParsing(string[] _strKeys, string[] _strValues)
	{
	}

	/// <summary>
	/// Hands one row to detailParsing; a row that throws is reported to errorProcess and skipped.
	/// </summary>
	protected void parseRow(string[] _strKeys, string[] _strValues)
	{
		try
		{
			detailParsing(_strKeys, _strValues);
		}
		catch (Exception e)
		{
			errorProcess(e.Message);
		}
	}
}
