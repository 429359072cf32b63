using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Monster AI. SetAI_UID draws one pattern from the actor's AIPatternInfo and gives the actor the
/// pattern's skills; AIUpdate (called by the actor while it may attack) checks the conditions once
/// per tick and fires the skill of the first met condition of highest priority.
/// </summary>
public class AIProcessManager : MonoBehaviour
{
	public const float TICK_TIME = 1.0f;

	private ObjectActor m_cActor = null;
	private List<AIPatternDataInfo> m_listCondition = new List<AIPatternDataInfo>();
	private List<int> m_listInvokeCount = new List<int>();
	private float m_fBattleTime = 0f;
	private float m_fTickElapsed = 0f;

	public void SetAI_UID(AIPatternInfo _cInfo)
	{
		m_cActor = GetComponent<ObjectActor>();
		m_listCondition.Clear();
		m_listInvokeCount.Clear();

		AIPatternData cData = _cInfo.getPatternData(_cInfo.getPatternUID());
		if (cData == null)
			return;

		for (int i = 0; i < AIPatternData.NUM_OF_PATTERN_DATA; ++i)
		{
			AIPatternDataInfo sInfo = new AIPatternDataInfo();
			if (cData.getPatternCondition(i, ref sInfo) == false || sInfo.m_eType == AIPatternDataInfo.eTYPE.UNKNOWN)
				continue;

			m_listCondition.Add(sInfo);
			m_listInvokeCount.Add(0);
			if (m_cActor != null && sInfo.m_nSkillUID > 0 && m_cActor.GetSkill(sInfo.m_nSkillUID) == null)
			{
				m_cActor.AddMonsterSkillList(sInfo.m_nSkillUID, sInfo.m_nSKillLv);
			}
		}
	}

	public void AIUpdate()
	{
		if (m_cActor == null || m_listCondition.Count == 0)
			return;

		m_fBattleTime += Time.deltaTime;
		m_fTickElapsed += Time.deltaTime;
		if (m_fTickElapsed < TICK_TIME)
			return;
		m_fTickElapsed = 0f;

		int nPick = -1;
		for (int i = 0; i < m_listCondition.Count; ++i)
		{
			AIPatternDataInfo sInfo = m_listCondition[i];
			// A count of 0 means no limit.
			if (sInfo.m_nCount > 0 && m_listInvokeCount[i] >= sInfo.m_nCount && sInfo.m_eType != AIPatternDataInfo.eTYPE.LOW_HEALTH_POINT_PROB)
				continue;
			if (IsMet(sInfo, m_listInvokeCount[i]) == false)
				continue;
			if (nPick < 0 || sInfo.m_nPriority > m_listCondition[nPick].m_nPriority)
				nPick = i;
		}

		if (nPick >= 0 && m_cActor.OnSkill(m_listCondition[nPick].m_nSkillUID))
		{
			m_listInvokeCount[nPick]++;
		}
	}

	private bool IsMet(AIPatternDataInfo _sInfo, int _nInvoked)
	{
		float fHPPercent = m_cActor.CurrentHPProb * 100f;
		switch (_sInfo.m_eType)
		{
			case AIPatternDataInfo.eTYPE.TICK_INVOKE:
				return _sInfo.m_nValue <= 0 || ((int)m_fBattleTime % _sInfo.m_nValue) == 0;
			case AIPatternDataInfo.eTYPE.DELAY_TIME:
				return _nInvoked == 0 && m_fBattleTime >= _sInfo.m_nValue;
			case AIPatternDataInfo.eTYPE.RANDOM:
				return Random.Range(0, 100) < _sInfo.m_nValue;
			case AIPatternDataInfo.eTYPE.LOW_HEALTH_POINT:
				return fHPPercent <= _sInfo.m_nValue;
			case AIPatternDataInfo.eTYPE.LOW_HEALTH_POINT_PROB:
				// Here m_nCount is the chance out of 10000.
				return fHPPercent <= _sInfo.m_nValue && Random.Range(0, 10000) < _sInfo.m_nCount;
		}
		return false;
	}
}
