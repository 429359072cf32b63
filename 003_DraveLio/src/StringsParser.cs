using UnityEngine;


/// <summary>
/// Index handling matches ResourceParser. The index is held only during a load, and -1 skips the
/// load.
/// </summary>
public class StringsParser : XMLParser
{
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
	/// A load that throws skips the reset below and leaves m_nParsingIndex set.
	/// </summary>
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

		// Logged on every text load, even when the index is -1 and nothing is parsed.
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
