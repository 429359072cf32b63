/*
 * Loads resource tables from XML into ResourceManager, one table per load. Each index-taking
 * loader stores the target table index in m_nParsingIndex and runs the matching base loader, which
 * calls detailParsing for each row. Afterwards it resets the index to -1, and passing -1 loads
 * nothing.
 */
using UnityEngine;


public class ResourceParser : XMLParser
{
	private int m_nParsingIndex;

	public ResourceParser() : base()
	{
		m_nParsingIndex = -1;
	}

	protected override void errorProcess(string _strErrMsg)
	{
		Debug.LogError(_strErrMsg);
	}

	/// <summary>
	/// One resource: key and path (an atlas row also names its sprite), stored in the table being
	/// loaded.
	/// </summary>
	protected override void detailParsing(string[] _strKeys, string[] _strValues)
	{
		// Rows with fewer than two values or an empty first value are skipped.
		if (_strValues == null || _strValues.Length < 2 || string.IsNullOrEmpty(_strValues[0]))
			return;

		ResourceManager cManager = MultiTypeBaseListManager<ResourceManager>.getInstance();
		// When no index is set, rows go to the IDX_ETC table.
		int nIndex = m_nParsingIndex < 0 ? ResourceManager.IDX_ETC : m_nParsingIndex;
		// An atlas row with only two values gets an empty sprite name.
		if (nIndex == ResourceManager.IDX_ATLAS)
			cManager.setValue(_strValues[0], new TextureResInfo(_strValues[1], _strValues.Length > 2 ? _strValues[2] : string.Empty));
		else
			cManager.setValue(nIndex, _strValues[0], _strValues[1]);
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

		if (m_nParsingIndex != -1)
		{
			loadXMLWithStream(_strTxt, _strXPath);
		}

		m_nParsingIndex = -1;
	}

	public override void loadXMLWithCryptStream(int _nIndex, string _strGainedKey, string _strGainedIV, string _strTxt, string _strXPath)
	{
		m_nParsingIndex = _nIndex;

		if (m_nParsingIndex != -1)
		{
			loadXMLWithCryptStream(_strGainedKey, _strGainedIV, _strTxt, _strXPath);
		}

		m_nParsingIndex = -1;
	}
}
