/*
 * Pairs a protocol number with a received message that starts out as MessagePacketStore.Message.
 */
using UnityEngine;
using App.StaticHolders;


//--------------------------------------------------
// NOTE : 패킷 처리시....
//--------------------------------------------------
public class PacketChunk
{
	//protocol	
	public uint				m_packetProcol		= 0;
	public packet.message	m_msgRecv			= MessagePacketStore.Message;
}
