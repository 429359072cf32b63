using UnityEngine;


/// <summary>
/// Parses resource XML. m_nParsingIndex holds the caller's index only while a load runs.
/// </summary>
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
	/// An index of -1 skips the load entirely. The index goes back to -1 afterwards, but an
	/// exception during the load leaves it set.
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
