/*
 * Holds an attacking actor, a defending actor and their attack packet data.
 */
using UnityEngine;
	
public class ProjectileDamage
{
	public ObjectActor m_cAtkActor;
	public ObjectActor m_cDefActor;
	public packet.ack_atkData m_cData;
}
