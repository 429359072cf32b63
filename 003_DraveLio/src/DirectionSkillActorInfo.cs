using UnityEngine;

/// <summary>An actor moved forward for a normal skill direction, and where it stood before.</summary>
public class DirectionSkillActorInfo
{
	public ObjectActor m_cActor = null;
	public Vector3 m_vOriginPos = Vector3.zero;
}
