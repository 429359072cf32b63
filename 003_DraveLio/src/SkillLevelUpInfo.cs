using UnityEngine;

/// <summary>
/// Skill Level Up Information Class
/// </summary>
public class SkillLevelUpInfo
{
	/// <summary>Number of material slots (MType/MAmount columns 1..5).</summary>
	public const int DEF_MAX_MTYPE = 5;

	public	static int		MAX_MATERIAL;

	public int		m_nUID;										// Skill Level Up UID

	public int		m_nTargetUID;								// Skill Level Up Target UID (Skill)
	public int		m_nLevel;									// Skill Level Up Skill Level
	public int		m_nCost;									// Skill Level Up Money
	public int[]		m_nMaterialUIDList;							// Skill Level Up Material UID
	public int[] 	m_nMaterialAmountList;						// Skill Level Up Material Amount
	public COMMONTYPE.eCOSTTYPE m_eCostType;

	public SkillLevelUpInfo()
	{
		if( !Init() )
		{
			Debug.LogError( Define.GetMsg( 445 ) );
			return;
		}
	}

	~SkillLevelUpInfo()
	{
		  bool bResult = Init();
	}

	public bool Init()
	{
		m_nUID			= 0;
		m_nTargetUID	= 0;
		m_nLevel		= 0;
		m_nCost			= 0;
		m_nMaterialUIDList = null;
		m_nMaterialAmountList = null;
		m_eCostType = COMMONTYPE.eCOSTTYPE.UNKNOWN;

		return true;
	}

	public void setMaterialUID( int _nIndex, int _nValue )
	{
		if(m_nMaterialUIDList == null)
		{
			// Both material lists are allocated at five slots on first set, so indexes run 0 to 4.
			// Slot i of the amount list is the quantity for the UID in slot i.
			m_nMaterialUIDList = new int[5];
		}

		m_nMaterialUIDList[_nIndex] = _nValue;
	}

	public int getMaterialUID( int _nIndex )
	{
		if(m_nMaterialUIDList == null)
		{
			// An unset list reads as 0 at any index, so a record with no materials reports UID 0
			// and amount 0.
			return 0;
		}

		return m_nMaterialUIDList[_nIndex];
	}

	public void setMaterialAmount( int _nIndex, int _nValue )
	{
		if(m_nMaterialAmountList == null)
		{
			m_nMaterialAmountList = new int[5];
		}

		m_nMaterialAmountList[_nIndex] = _nValue;
	}

	public int getMaterialAmount( int _nIndex )
	{
		if(m_nMaterialAmountList == null)
		{
			return 0;
		}

		return m_nMaterialAmountList[_nIndex];
	}
}
