/*
 * Loads string tables from XML into StringsManager, one table per load. Each index-taking loader
 * stores the target table index in m_nParsingIndex and runs the matching base loader, which calls
 * detailParsing for each row. Afterwards it resets the index to -1, and passing -1 loads nothing.
 */
using UnityEngine;


public class StringsParser : XMLParser
{
	/// <summary>
	/// Target table for the rows of the load in progress; -1 outside such a load.
	/// </summary>
	private int m_nParsingIndex;

	public StringsParser() : base()
	{
		m_nParsingIndex = -1;
	}

	protected override void errorProcess(string _strErrMsg)
	{
		Debug.LogError(_strErrMsg);
	}

	/// <summary>
	/// One string: the first column is its key, the second its text, stored in the table being loaded.
	/// The ability description table holds SkillDesc entries: a third column gives the format type (0 when absent).
	/// </summary>
	protected override void detailParsing(string[] _strKeys, string[] _strValues)
	{
		// Rows with fewer than two values or an empty first value are skipped.
		if (_strValues == null || _strValues.Length < 2 || string.IsNullOrEmpty(_strValues[0]))
			return;

		// When no index is set, rows go to the IDX_STRINGS table.
		int nIndex = m_nParsingIndex < 0 ? StringsManager.IDX_STRINGS : m_nParsingIndex;
		// int.Parse throws FormatException if a third value is present but not an integer, for
		// example an empty third column.
		if (nIndex == StringsManager.IDX_ABILLITYDESC)
			MultiTypeBaseListManager<StringsManager>.getInstance().setValueSkillDesc(nIndex, _strValues[0], _strValues.Length > 2 ? int.Parse(_strValues[2]) : 0, _strValues[1]);
		else
			MultiTypeBaseListManager<StringsManager>.getInstance().setValue(nIndex, _strValues[0], _strValues[1]);
	}

	public void loadXMLWithFile(int _nIndex, string _strFileName, string _strXPath)
	{
		m_nParsingIndex = _nIndex;

		if (m_nParsingIndex != -1)
		{
			loadXMLWithFile(_strFileName, _strXPath);
		}

		m_nParsingIndex = -1;
	}

	public void loadXMLWithStream(int _nIndex, byte[] _bytes, string _strXPath)
	{
		m_nParsingIndex = _nIndex;

		if (m_nParsingIndex != -1)
		{
			loadXMLWithStream(_bytes, _strXPath);
		}

		m_nParsingIndex = -1;
	}

	public override void loadXMLWithStream(int _nIndex, string _strTxt, string _strXPath)
	{
		m_nParsingIndex = _nIndex;

		// A fixed marker is logged on every text-stream load, even when the index is -1.
		Debug.Log("Strings");

		if (m_nParsingIndex != -1)
		{
			loadXMLWithStream(_strTxt, _strXPath);
		}

		m_nParsingIndex = -1;
	}

	public void loadXMLWithCryptStream(int _nIndex, string _strGainedKey, string _strGainedIV, string _strTxt, string _strXPath)
	{
		m_nParsingIndex = _nIndex;

		if (m_nParsingIndex != -1)
		{
			loadXMLWithCryptStream(_strGainedKey, _strGainedIV, _strTxt, _strXPath);
		}

		m_nParsingIndex = -1;
	}
}
