// Part of the platform SDK's C# layer that the project ships in this folder (beside NMCon, NMSession, NMPush):
// missing from it, written from its callers here. It lives with the rest of that layer, whose types it uses.
using System;

/// <summary>
/// Result of a platform SDK call: the kind of request, its code and its message (or the message,
/// code and timestamp the native side reports). Code SUCCESS means the call worked.
/// </summary>
public class NMResult
{
	/// <summary>Kind of request: sign-in and channel calls.</summary>
	public const int TYPE_SIGN_IN = 1;

	public const int SUCCESS = 0;
	public const int ERROR = 1;
	public const int CANCEL = 2;
	public const int FAILURE_REQUEST = 3;

	private readonly int m_nType;
	private readonly int m_nCode;
	private readonly string m_strMessage;
	private readonly string m_strTimestamp;

	public NMResult(int _nType, int _nCode, string _strMessage)
	{
		m_nType = _nType;
		m_nCode = _nCode;
		m_strMessage = _strMessage ?? string.Empty;
		m_strTimestamp = string.Empty;
	}

	/// <summary>
	/// A result read from the native side: message, code, timestamp.
	/// </summary>
	public NMResult(string _strMessage, int _nCode, string _strTimestamp)
	{
		m_nType = NMResultCode.NONE;
		m_nCode = _nCode;
		m_strMessage = _strMessage ?? string.Empty;
		m_strTimestamp = _strTimestamp ?? string.Empty;
	}

	public bool IsSuccess()
	{
		return m_nCode == SUCCESS;
	}

	public int GetResultType()	{ return m_nType; }
	public int GetCode()		{ return m_nCode; }
	public string GetMessage()	{ return m_strMessage; }
	public string GetTimestamp(){ return m_strTimestamp; }

	public override string ToString()
	{
		return string.Format("NMResult(type={0}, code={1}, message={2})", m_nType, m_nCode, m_strMessage);
	}
}
