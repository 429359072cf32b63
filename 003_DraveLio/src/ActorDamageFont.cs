using UnityEngine;

/// <summary>One pooled damage label: its object, its DamageLabel script and whether it is in use.</summary>
public class ActorDamageFont
{
	public bool m_bUse = false;
	public GameObject m_gObj = null;
	public DamageLabel m_cScript = null;
}
