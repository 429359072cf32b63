using UnityEngine;
using packet;

public class TCP_UserInfo
{
	public ack_account m_cAck_Account = null;
	public GameObject m_gObj = null;
	public ObjectActor m_cActor = null;
	public int m_nIdx = 0;
	public InvenHeroInfo m_cRepresentCharInven = null;
}
