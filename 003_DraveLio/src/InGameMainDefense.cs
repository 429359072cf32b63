using UnityEngine;

/// <summary>
/// Defence mode: the enemy tower drops gold on every hit, and the tower HP before the last hit is
/// kept for the top info.
/// </summary>
public class InGameMainDefense : InGameMainBase
{
	[HideInInspector]
	public float m_fEnemyTowerPrevHP = 0f;

	public void DefenseDropGoldInGame(ref Vector3 _vPos)
	{
		DropGoldInGame(ref _vPos);
	}
}
