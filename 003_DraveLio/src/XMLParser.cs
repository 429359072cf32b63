using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// Base of the XML table parsers. The rows are the elements the XPath selects (the root's child
/// elements when it selects none); a row's columns are its attributes, then its child elements,
/// each handed to detailParsing. Encrypted text (AES, Base64) is decrypted first.
/// </summary>
public class XMLParser : DataParser
{
	public XMLParser() : base()
	{
	}

	public void loadXMLWithFile(string _strFileName, string _strXPath)
	{
		if (File.Exists(_strFileName) == false)
		{
			errorProcess("XMLParser: file not found " + _strFileName);
			return;
		}
		loadXMLWithStream(File.ReadAllText(_strFileName), _strXPath);
	}

	public void loadXMLWithStream(byte[] _bytes, string _strXPath)
	{
		if (_bytes == null)
		{
			errorProcess("XMLParser: no data");
			return;
		}
		loadXMLWithStream(Encoding.UTF8.GetString(_bytes), _strXPath);
	}

	public void loadXMLWithStream(string _strTxt, string _strXPath)
	{
		if (string.IsNullOrEmpty(_strTxt))
		{
			errorProcess("XMLParser: empty text");
			return;
		}

		XmlDocument doc = new XmlDocument();
		try
		{
			doc.LoadXml(_strTxt.TrimStart('\uFEFF', ' ', '\r', '\n', '\t'));
		}
		catch (XmlException e)
		{
			errorProcess("XMLParser: " + e.Message);
			return;
		}

		XmlNodeList rows = null;
		if (string.IsNullOrEmpty(_strXPath) == false)
		{
			try { rows = doc.SelectNodes(_strXPath); }
			catch (System.Xml.XPath.XPathException) { rows = null; }
		}
		if ((rows == null || rows.Count == 0) && doc.DocumentElement != null)
			rows = doc.DocumentElement.ChildNodes;
		if (rows == null)
			return;

		foreach (XmlNode row in rows)
		{
			if (row.NodeType != XmlNodeType.Element)
				continue;

			List<string> listKeys = new List<string>();
			List<string> listValues = new List<string>();
			if (row.Attributes != null)
			{
				foreach (XmlAttribute attr in row.Attributes)
				{
					listKeys.Add(attr.Name);
					listValues.Add(attr.Value);
				}
			}
			foreach (XmlNode child in row.ChildNodes)
			{
				if (child.NodeType != XmlNodeType.Element)
					continue;
				listKeys.Add(child.Name);
				listValues.Add(child.InnerText);
			}
			parseRow(listKeys.ToArray(), listValues.ToArray());
		}
	}

	/// <summary>
	/// Decrypts the text (plain XML passes through) and loads it. The key and IV names are those
	/// the table files are tagged with; the cipher is the game's AES setting.
	/// </summary>
	public void loadXMLWithCryptStream(string _strGainedKey, string _strGainedIV, string _strTxt, string _strXPath)
	{
		string strText = _strTxt ?? string.Empty;
		if (strText.TrimStart('\uFEFF', ' ', '\r', '\n', '\t').StartsWith("<") == false)
			strText = AES128.AES.Decrypt(strText.Trim());
		loadXMLWithStream(strText, _strXPath);
	}

	/// <summary>
	/// Loads into table _nIndex; subclasses keep the index while the rows arrive.
	/// </summary>
	public virtual void loadXMLWithStream(int _nIndex, string _strTxt, string _strXPath)
	{
		loadXMLWithStream(_strTxt, _strXPath);
	}

	public virtual void loadXMLWithCryptStream(int _nIndex, string _strGainedKey, string _strGainedIV, string _strTxt, string _strXPath)
	{
		string strText = _strTxt ?? string.Empty;
		if (strText.TrimStart('\uFEFF', ' ', '\r', '\n', '\t').StartsWith("<") == false)
			strText = AES128.AES.Decrypt(strText.Trim());
		loadXMLWithStream(_nIndex, strText, _strXPath);
	}
}
