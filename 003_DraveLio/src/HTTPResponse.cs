/*
 * Parses a raw HTTP response held in a byte array into a status code, reason text, a header table
 * that allows several values per name, and a body. SetRespone does the work: ReadLine and
 * ReadKeyValue read the status line and header lines, AddHeader stores the headers, and GetHeader
 * decides whether the body is read as chunks or by Content-Length. The body ends up in m_byBytes,
 * which GetResponseString decodes as UTF-8. While headers are parsed, each Set-Cookie value is
 * also copied into the NetworkInstance singleton. init and Clear drop the parsed state so the
 * object can be filled again.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections.Generic;

/// <summary>
/// HTTP Response
/// </summary>
public class HTTPResponse
{
    /// <summary>
    /// Well-known HTTP status codes: 200 is success, and 301, 302, 303 and 307 are redirects.
    /// </summary>
    public static int ERROR_CODE_OK = 200;

    public static int ERROR_CODE_MOVEDPERMANENTLY = 301;

    public static int ERROR_CODE_FOUND = 302;

    public static int ERROR_CODE_SEE_OTHER = 303;

    public static int ERROR_CODE_TEMPORARY_REDIRECT = 307;

    /// <summary>
    /// Response URL
    /// </summary>
    private string m_strURL;

    /// <summary>
    /// Http status code
    /// </summary>
    private int m_nErrCode;

    /// <summary>
    /// Http status description
    /// </summary>
    private string m_strMessage;

    private byte[] m_byBytes;

    /// <summary>
    /// Chunk bodies in arrival order when the body is chunked; the last entry is an empty array
    /// added at the terminating chunk.
    /// </summary>
    private List<byte[]> m_byChunks;

    /// <summary>
    /// Maps each header name to every value received for it, in arrival order; created lazily, and
    /// keys compare case-sensitively, so "content-length" is not found as "Content-Length".
    /// </summary>
    private Dictionary<string, List<string>> m_dicHeaders;

    private int m_nIndex;
    
	public HTTPResponse()
	{
		init();
    }
	
	/// <summary>
	/// Initializes all field
	/// </summary>
	public void init()
	{
		// m_strURL and m_nIndex are not reset here, so a reused response keeps its URL and Index.
		this.m_nErrCode = 0;
		this.m_strMessage = null;
		this.m_byBytes = null;
		this.m_byChunks = null;
		this.m_dicHeaders = null;
	}
	
	/// <summary>
	/// Clears this instance.
	/// </summary>
	public void Clear()
	{
        init();
        
		GC.Collect();
    }

    /// <summary>
    /// Gets the status code.
    /// </summary>
    /// <value>The error code.</value>
    public int errCode
    {
        get { return m_nErrCode; }
        set { m_nErrCode = value; }
    }

    /// <summary>
    /// Gets the status description.
    /// </summary>
    /// <value>The error message.</value>
    public string errMessage
    {
        get { return m_strMessage; }
        set { m_strMessage = value; }
    }
	
	/// <summary>
	/// Gets the response string.
	/// </summary>
	/// <value>The get response string.</value>
	public string GetResponseString
	{
		get { 
			if(m_byBytes == null) return string.Empty;
			return Encoding.UTF8.GetString(m_byBytes); 
		}
	}
	
	/// <summary>
	/// Gets the response URL
	/// </summary>
	/// <value>The URL.</value>
	public string URL
	{
		get { return m_strURL; }
		set { m_strURL = value; }
	}

	/// <summary>
	/// Add response's header
	/// </summary>
	/// <param name="_strName">Name.</param>
	/// <param name="_strValue">Value.</param>
    public void AddHeader(string _strName, string _strValue)
    {
		// A null or empty name or value is dropped silently, so a header line with nothing after
		// the colon is never stored.
		if(_strName == null || _strName.Length <= 0 || _strValue == null || _strValue.Length <= 0) return;
		
		if(m_dicHeaders == null) m_dicHeaders = new Dictionary<string, List<string>>();
		if(!m_dicHeaders.ContainsKey(_strName)) m_dicHeaders[_strName] = new List<string>();
		
		m_dicHeaders[_strName].Add(_strValue);
    }
    
    /// <summary>
    /// Gets the header list.
    /// </summary>
    /// <returns>The get headers.</returns>
    /// <param name="_strName">Name.</param>
    public List<string> GetHeaders(string _strName)
    {
    	if(_strName == null || _strName.Length <= 0) return null;
    	
    	// A missing name gets an empty list inserted and returned; the list is the stored one, so
    	// adding to it changes the header table.
    	if(m_dicHeaders == null) m_dicHeaders = new Dictionary<string, List<string>>();
    	if(!m_dicHeaders.ContainsKey(_strName)) m_dicHeaders[_strName] = new List<string>();
    	
    	return m_dicHeaders[_strName];
    }
    
    /// <summary>
    /// Gets the header.
    /// </summary>
    /// <returns>The get header.</returns>
    /// <param name="_strName">Name.</param>
    public string GetHeader(string _strName)
    {
    	// An empty name yields string.Empty but an unknown name yields null; a check such as ==
    	// "chunked" is false for both.
    	if(_strName == null || _strName.Length <= 0) return string.Empty;

    	
    	if(m_dicHeaders == null || !m_dicHeaders.ContainsKey(_strName)) return null;
    	// With repeated headers the last value added wins; e.g. Content-Encoding "identity" then
    	// "gzip" returns "gzip".
    	return m_dicHeaders[_strName][m_dicHeaders[_strName].Count - 1];
    }
    
    /// <summary>
    /// Reads bytes up to the HTTPRequest.END_OF_LINE[1] byte, which is consumed but not kept, or up
    /// to the end of the stream; the UTF-8 text is trimmed, so a blank line gives an empty string.
    /// </summary>
    private string ReadLine(Stream _cStream)
    {
    	List<byte> cBytes = new List<byte>();
    	byte by = 0; 
    	while(1 == 1)
    	{
    		if(_cStream.Position >= _cStream.Length) break;
    		by = (byte) _cStream.ReadByte();
			if(by == HTTPRequest.END_OF_LINE[1]) break;
    		cBytes.Add(by);
    	}
    	string strReturn = Encoding.UTF8.GetString(cBytes.ToArray()).Trim();    	
    	return strReturn;    	
    }
    
    private string[] ReadKeyValue(Stream _cStream)
    {
    	string strTemp = ReadLine(_cStream);
    	if(strTemp == null || strTemp.Length <= 0) return null;
    	// Splits at the first colon only, so "Host: a:80" gives "Host" and "a:80"; a blank line or
    	// a line with no colon returns null, and that ends the header loops.
    	int nIndex = strTemp.IndexOf(':');
    	if(nIndex == -1) return null;
    	string[] strRet = new string[2];
    	strRet[0] = strTemp.Substring(0, nIndex).Trim();
    	strRet[1] = strTemp.Substring(nIndex + 1).Trim();
    	return strRet;
    }
    
    public void SetRespone(byte[] _bytes, int _len)
    {
    	MemoryStream cBodyStream = new MemoryStream(_bytes, 0, _len);

    	// For "HTTP/1.1 404 Not Found" the parts are the version, "404", and the reason words,
    	// which are joined back into "Not Found".
    	string[] strStatus = ReadLine(cBodyStream).Split(' ');
    	MemoryStream cTempStream = new MemoryStream();
    	
    	if(!int.TryParse(strStatus[1], out m_nErrCode))
    	{
    		throw new WebException("invalid status code " + strStatus[1]);
    	}
    	errMessage = string.Join(" ", strStatus, 2, strStatus.Length - 2);
    	//====================================================================
    	//get header
    	string[] keyValue = null;
    	while(1 == 1)
    	{
    		keyValue = ReadKeyValue(cBodyStream);
    		if(keyValue == null)
			{
				break;
			}
    		AddHeader(keyValue[0], keyValue[1]);			
    		// Exact, case-sensitive match; each Set-Cookie line overwrites m_strCertKey, so with
    		// several of them the last one is kept.
    		if(keyValue[0].Equals	("Set-Cookie"))	
			SingletonTemplate<NetworkInstance>.Instance.m_strCertKey = keyValue[1];

			keyValue = null;
       	}
    	//get header
    	keyValue = null;
    	//====================================================================
    	if(GetHeader("Transfer-Encoding") == "chunked")
    	{
    		string strTemp = string.Empty;
    		int nLen = 0;
    		int j = 0;
			m_byChunks = new List<byte[]>();
    		while(1 == 1)
    		{     			
    			strTemp = ReadLine(cBodyStream);
    			// An empty size line or "0" ends the body, and an empty array is added as the
    			// final chunk.
    			if(strTemp == null || strTemp.Length <= 0 || strTemp.Equals("0")) 
				{
					lock(m_byChunks)
					m_byChunks.Add(new byte[0]);
					break;
				}
    			
    			// Sizes are hex, e.g. "1a" means 26 bytes; a size line with extra text such as
    			// "1a;x=y" fails to parse, is logged, and stops chunk reading.
    			if(!int.TryParse(strTemp, System.Globalization.NumberStyles.AllowHexSpecifier, null, out nLen)) 
    			{
    				Debug.Log("Cannot parse hex string : " + strTemp);
    				break;
    			}
    			
				// The size is clamped to what remains in the stream, so a truncated response gives
				// a short last chunk.
				int nChunkAvailable = (int)(cBodyStream.Length - cBodyStream.Position);
				if(nLen < 0) nLen = 0;
				if(nLen > nChunkAvailable) nLen = nChunkAvailable;
				for(j = 0; j < nLen; j++)
				{
					cTempStream.WriteByte((byte)cBodyStream.ReadByte());
				}
				lock(m_byChunks)
				{
					if(GetHeader("Content-Encoding") == "gzip")
	    			{
	    				m_byChunks.Add(Unzip(cTempStream));
	    			}
	    			else
	    			{
	    				m_byChunks.Add(cTempStream.ToArray());
	    			}
				}
				
				cTempStream.SetLength(0);
				
				// Skips the two line-ending bytes that follow each chunk's data, so the next
				// ReadLine starts on the size line.
				int nCR = cBodyStream.ReadByte();
				int nLF = cBodyStream.ReadByte();
    		}

    		// Trailer header lines after the last chunk go into the same header table.
    		while(1 == 1)
    		{
    			keyValue = ReadKeyValue(cBodyStream);
	    		if(keyValue == null)
				{
					break;
				}
	    		AddHeader(keyValue[0], keyValue[1]);
	    	}
    		//====================================================================
    		List<byte> cByteList = new List<byte>();
			foreach(byte[] by in m_byChunks)
			{
				cByteList.AddRange(by);
			}
			m_byBytes = cByteList.ToArray();
    	}
    	else
    	{
	    	int nByteCount = 0;
	    	try{
	    		// A missing or non-numeric Content-Length makes int.Parse throw; the exception is
	    		// caught and the body is treated as empty.
	    		nByteCount = int.Parse(GetHeader("Content-Length"));
	    	} 
	    	catch {
	    		nByteCount = 0;
	    	}
	    	int nBodyAvailable = (int)(cBodyStream.Length - cBodyStream.Position);
	    	// Clamps the length to the bytes actually received; e.g. Content-Length 500 with 320
	    	// bytes left reads 320.
	    	if(nByteCount > nBodyAvailable) nByteCount = nBodyAvailable;
	    	int i = 0;
	    	//====================================================================
	    	for(; i < nByteCount; i++)
	    	{
	    		cTempStream.WriteByte((byte) cBodyStream.ReadByte());
	    	}
	    	//====================================================================
	    	if(GetHeader("Content-Encoding") == "gzip")
	    	{
				m_byBytes = Unzip(cTempStream);

	    	}
	    	else
	    	{
				m_byBytes = cTempStream.ToArray();
			}
    	}
    }
    
    byte[] Unzip(MemoryStream _msZipStream)
    {
    	byte[] btRet = _msZipStream.ToArray();
    	return btRet;
    }
    
    public int Index
    {
    	get{return m_nIndex;}
    	set{m_nIndex = value;}
    }
}
