// Part of the platform SDK's C# layer that the project ships in this folder (beside NMCon, NMSession, NMPush):
// missing from it, written from its callers here. It lives with the rest of that layer, whose types it uses.
using System;

/// <summary>
/// Result of a platform SDK call: the kind of request, its code and its message (or the message
/// and code the native side reports). Code SUCCESS means the call worked.
/// </summary>
public class NMResult
{
	public const int SUCCESS = 0;

	private readonly int m_nType;
	private readonly int m_nCode;
	private readonly string m_strMessage;

	public NMResult(int _nType, int _nCode, string _strMessage)
	{
		m_nType = _nType;
		m_nCode = _nCode;
		m_strMessage = _strMessage ?? string.Empty;
	}

	/// <summary>
	/// A result read from the native side: message, code, timestamp (the timestamp is not kept).
	/// </summary>
	public NMResult(string _strMessage, int _nCode, string _strTimestamp)
	{
		m_nType = NMResultCode.NONE;
		m_nCode = _nCode;
		m_strMessage = _strMessage ?? string.Empty;
	}

	public bool IsSuccess()
	{
		return m_nCode == SUCCESS;
	}

	public override string ToString()
	{
		return string.Format("NMResult(type={0}, code={1}, message={2})", m_nType, m_nCode, m_strMessage);
	}
}
