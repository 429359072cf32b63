using UnityEngine;

/// <summary>One pooled damage plane: its object, its Damage_Plane script and whether it is in use.</summary>
public class ActorDamagePlane
{
	public bool m_bUse = false;
	public GameObject m_gObj = null;
	public Damage_Plane m_cScript = null;
}
