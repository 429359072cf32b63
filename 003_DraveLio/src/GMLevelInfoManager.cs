using UnityEngine;

/// <summary>
/// One row per level; m_nLevel also serves as the row UID.
/// </summary>
public class CharExp
{
	public int m_nLevel;		// UID
	public int m_nNeedExp;		// 다음 레벨업에 필요한 경험치.
}

//계정경험치 
public class AccountExpInfo
{
	public int m_nNeedExp;		// 다음 레벨업에 필요한 경험치.
	public int m_nActionMax;		// ActionPoint 최대량
}

public class GuildExpInfo
{
	public int m_nLevel;		// UID
	public int m_nNeedExp;		// 다음 레벨업에 필요한 경험치.
	public int m_nMaxPerson;	// 레벨에 따른 최대 인원 수.
}
