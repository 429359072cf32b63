using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

using marble.gsf;
using marble.gsf.error;
using marble.gsf.protocol;
using marble.crypto;

/// <summary>
/// The chat client's wrapper over 004_marble's GSF Connector and GsfDispatcher: Connect resolves
/// the chat server and starts the connector, AddDispatchDelegate routes a message id (taken from
/// the given chatting protocol message) to its handler, and SendMessage puts a chatting protocol
/// message, serialised with the given TypeModel, into a GSFMessage of that id.
/// </summary>
public class ChatWrapper
{
	public enum LogLevel
	{
		DEBUG = 0,
		INFO,
		WARNING,
		ERROR,
	}

	public delegate void LogDelegate(string logMessage, LogLevel logLevel);

	private Connector m_cConnector = new Connector();
	private LogDelegate m_dgLog;

	public void SetConnectedDelegate(Connector.ConnectedDelegate _dgConnected)
	{
		m_cConnector.SetConnectedDelegate(_dgConnected);
	}

	public void SetDisconnectedDelegate(Connector.CloseDelegate _dgDisconnected)
	{
		m_cConnector.SetCloseDelegate(_dgDisconnected);
	}

	public void SetIdleDelegate(Connector.IdleDelegate _dgIdle)
	{
		m_cConnector.SetIdleDelegate(_dgIdle);
	}

	public void SetLogDelegate(LogDelegate _dgLog)
	{
		m_dgLog = _dgLog;
	}

	public void AddDispatchDelegate(GsfDispatcher.DispatcherFunc _dgDispatch, CipherType _eCipherType, HMACType _eHMACType, object _msg)
	{
		m_cConnector.AddDispatch(_dgDispatch, _eCipherType, _eHMACType, _msg);
	}

	/// <summary>
	/// Connects to _strAddress (an IP or a host name) on _nPort; the outcome goes to the connected
	/// delegate. False when the address cannot be resolved or the delegates are not all set.
	/// </summary>
	public bool Connect(string _strAddress, int _nPort, int _nIdleTimeSec)
	{
		IPAddress address;
		if (!IPAddress.TryParse(_strAddress, out address))
		{
			try
			{
				IPAddress[] addresses = Dns.GetHostAddresses(_strAddress);
				address = Array.Find(addresses, _a => _a.AddressFamily == AddressFamily.InterNetwork);
				if (address == null && addresses.Length > 0)
					address = addresses[0];
			}
			catch (SocketException e)
			{
				Log(e.Message, LogLevel.ERROR);
				return false;
			}
			catch (ArgumentException e)
			{
				Log(e.Message, LogLevel.ERROR);
				return false;
			}
		}
		if (address == null)
		{
			Log("no address for " + _strAddress, LogLevel.ERROR);
			return false;
		}

		m_cConnector.Initialize(new IPEndPoint(address, _nPort), _nIdleTimeSec);
		Log("connect " + address + ":" + _nPort, LogLevel.INFO);
		return m_cConnector.Start();
	}

	/// <summary>
	/// Sends _msg as message _nMsgId, its payload ciphered with the CipherType numbered _nCipherType.
	/// </summary>
	public bool SendMessage<T>(int _nMsgId, int _nCipherType, ref T _msg, ProtoBuf.Meta.TypeModel _cSerializer)
	{
		GSFMessage gsfMessage = new GSFMessage();
		gsfMessage.header = new GSFMessageHeader();
		gsfMessage.header.msgId = _nMsgId;
		using (MemoryStream ms = new MemoryStream())
		{
			_cSerializer.Serialize(ms, _msg);
			gsfMessage.payload = ms.ToArray();
		}

		GSFErrorCode errorCode = GSFErrorCode.ERROR_NONE;
		bool bResult = m_cConnector.SendGSFMessage(gsfMessage, (CipherType)_nCipherType, HMACType.HMAC_NONE, ref errorCode);
		if (!bResult)
			Log("send " + _nMsgId + " failed: " + errorCode, LogLevel.WARNING);
		return bResult;
	}

	/// <summary>
	/// Reads _payload into _msg with _cSerializer; fields the payload lacks keep their values.
	/// </summary>
	public static void Deserialize_Proto<T>(ref T _msg, byte[] _payload, ProtoBuf.Meta.TypeModel _cSerializer)
	{
		if (_payload == null)
			return;
		using (MemoryStream ms = new MemoryStream(_payload))
		{
			_msg = (T)_cSerializer.Deserialize(ms, _msg, typeof(T));
		}
	}

	public void Close()
	{
		m_cConnector.Stop();
		Log("close", LogLevel.INFO);
	}

	private void Log(string _strMessage, LogLevel _eLevel)
	{
		if (m_dgLog != null)
			m_dgLog(_strMessage, _eLevel);
	}
}
