/*
 * Keeps the player's own heroes keyed by code, along with a costume list, one-shot option buff
 * tables for both sides and the chosen combo skill. Server character lists either rebuild the
 * roster (setCharacterList_FromServer, which clears it first) or update heroes already in it
 * (updateCharacterList_FromServer). Both methods empty the caller's list once they finish.
 * GetPossibleComboSkills reads the combo skills, the hero elements and the stage formation from
 * UserInfo. It returns the combos the current formation can cast, ordered by group.
 */
using System.Collections.Generic;
using System.Linq;
using packet;
using UnityEngine;

public class InvenHeroManager : BaseListManager<InvenHeroManager, InvenHeroInfo, long>
{
	private List<ItemCostume> m_lCostumes = new List<ItemCostume>();
	public Dictionary<ITEMTYPE.eOPTION, float> m_dicDisposableBuff = new Dictionary<ITEMTYPE.eOPTION, float>();
	public Dictionary<ITEMTYPE.eOPTION, float> m_dicDisposableBuff_Emeny = new Dictionary<ITEMTYPE.eOPTION, float>();
	private SkillInfo m_cSkillCombo;
	public int m_nRetryBuffCount;

	public void SetCostumeList(List<ItemCostume> _lData)
	{
		m_lCostumes = _lData;
	}

	public void AddCostumeList(int _nUID)
	{
		// A code already in the list is ignored, so this path never adds the same code twice.
		for (int i = 0; i < m_lCostumes.Count; ++i)
		{
			if (m_lCostumes[i].code == _nUID)
			{
				return;
			}
		}

		ItemCostume cTemp = new ItemCostume();
		cTemp.code = _nUID;

		m_lCostumes.Add(cTemp);
	}

	public List<ItemCostume> GetCostumeList()
	{
		return m_lCostumes;
	}

	public void RefreshCostumes()
	{
		for (int i = 0; i < m_lCostumes.Count; ++i)
		{
			if (m_lCostumes[i].code == 0)
			{
				m_lCostumes.RemoveAt(i);
				// Step back after RemoveAt so the element that shifted into slot i is checked too;
				// for example, codes [0,0,5] end as [5].
				--i;
			}
		}
	}

	public void ResetDisposableBuff(bool _bInitCount = true)
	{
		m_dicDisposableBuff.Clear();
		m_dicDisposableBuff_Emeny.Clear();

		// Passing false clears only the two buff tables and keeps the retry stage info and the
		// retry buff count.
		if (_bInitCount)
		{
			GlobalVariables.g_cRetryStageInfo = null;
			m_nRetryBuffCount = 0;
		}
	}

	public void SetSkillCombo(SkillInfo _cInfo)
	{
		m_cSkillCombo = _cInfo;

		long uUID = 0;

		if (UserInfo.getInstance() != null)
		{
			if (UserInfo.getInstance().m_cAccountInfo != null)
			{
				uUID = UserInfo.getInstance().m_cAccountInfo.userSeq;
			}
		}

		string strKey = string.Empty;

		// The choice is saved to PlayerPrefs under the account's userSeq as a string key, with 0
		// meaning none. With no account info or a non-positive seq nothing is saved, though the
		// in-memory choice still changes.
		if (uUID > 0)
		{
			strKey = uUID.ToString();

			if (m_cSkillCombo == null)
			{
				PlayerPrefs.SetInt(strKey, 0);
			}
			else
			{
				PlayerPrefs.SetInt(strKey, m_cSkillCombo.m_nUID);
			}
		}
	}

	public SkillInfo GetSkillCombo()
	{
		return m_cSkillCombo;
	}

	public void    Clear()
	{
		// Each hero's own Clear runs before its entry is dropped.
		foreach (KeyValuePair<long, InvenHeroInfo> cHero in m_dicList)
		{
			cHero.Value.Clear();
		}
		m_dicList.Clear();
	}

	public void    setCharacterList_FromServer( ref List<Character> _CharList )
	{
		// Clearing happens before the null and empty checks, so a null or empty list leaves the
		// roster empty.
		Clear();

		if( null == _CharList )
			return  ;

		if( _CharList.Count <= 0 )
			return  ;

		InvenHeroInfo   cNewChar = null;
		for( int i = 0; i < _CharList.Count; ++i )
		{
			Character   cCharInfo = _CharList[i];
			if( null == cCharInfo )
				continue;

			cNewChar = new InvenHeroInfo();
			cNewChar.SetCharacter(cCharInfo);
			setValue(cNewChar.code, cNewChar);

			cNewChar.SetJewelInfo(cCharInfo.jewel);
		}
		// The caller's list is emptied after the rebuild.
		_CharList.Clear();
	}
	public void    updateCharacterList_FromServer( ref List<Character> _CharList )
	{
		if( null == _CharList )
			return  ;

		if( _CharList.Count <= 0 )
			return  ;

		InvenHeroInfo   cNewChar = null;
		for( int i = 0; i < _CharList.Count; ++i )
		{
			Character   cCharInfo = _CharList[i];

			if( null == cCharInfo )
				continue;

			// Only heroes already in the roster are updated; codes that are not found are skipped,
			// never added.
			cNewChar = getValueWithKey( cCharInfo.code );
			if( null == cNewChar )
				continue;

			cNewChar.SetCharacter( cCharInfo );
			// The updated hero is put back under its code.
			if( m_dicList.ContainsKey( cNewChar.code ) )
			{
				m_dicList.Remove( cNewChar.code );
				setValue( cNewChar.code, cNewChar );
			}
		}
		_CharList.Clear();
	}

	public List<SkillInfo> GetPossibleComboSkills()
	{
		List<SkillInfo> cSentenceSkillList = new List<SkillInfo>();
		List<SkillInfo> cPossibleList = new List<SkillInfo>();
		List<SkillInfo> cComboSkillList = UserInfo.getInstance().m_ComboSkillList;
		Dictionary<SkillInfo, List<ElementTypeCheck>> cElementCheckList = new Dictionary<SkillInfo, List<ElementTypeCheck>>();

		//1단계: 입력된 사전에서 개별로 사용 가능한지 확인.
		for(int i = 0; i < cComboSkillList.Count; i++)
		{
			SkillInfo cTempSkill = cComboSkillList[i];

			// A requirement of 0 means no element condition; such skills are added to the result
			// unchecked.
			if (cTempSkill.m_nEliSkillRequirement == 0)
			{
				cSentenceSkillList.Add(cTempSkill);
			}
			else
			{
				if (!cElementCheckList.ContainsKey(cTempSkill))
				{
					cElementCheckList.Add(cTempSkill, new List<ElementTypeCheck>());
				}

				List<ElementTypeCheck> cElementList = cElementCheckList[cTempSkill];

				// Each decimal digit of the requirement is one required element, and zeros are
				// skipped: 1203 gives elements 1, 2 and 3, and 112 gives two of element 1 and one
				// of element 2.
				string strEliSkillRequirement = cTempSkill.m_nEliSkillRequirement.ToString();
				char[] strBuffer = strEliSkillRequirement.ToCharArray();

				for (int j = 0; j < strBuffer.Length; j++)
				{
					int nEli = int.Parse(strBuffer[j].ToString());

					if(nEli == 0)
						continue;

					cElementList.Add(new ElementTypeCheck(((eELEMENTTYPE)nEli)));
				}
			}
		}

		UserInfo.getInstance().ElementCheckListInit();
		List<ElementTypeCheck> cHeroEliList = UserInfo.getInstance().m_eHeroElementList;
		List<ElementTypeCheck> cTempEli = new List<ElementTypeCheck>();

		// Only heroes placed in the formation (non-zero codes) supply elements for matching.
		int[] nFormations = UserInfo.getInstance().m_cStageFormation.lFormations;

		for(int i = 0; i < nFormations.Length; i++)
		{
			if (nFormations[i] == 0)
				continue;

			for(int j = 0; j < cHeroEliList.Count; j++)
			{
				if(nFormations[i] == cHeroEliList[j].m_nHeroCode)
				{
					cTempEli.Add(cHeroEliList[j]);
				}
			}
		}

		//2단계: 콤보 쓸수 있는건 조합하고 !!
		foreach (KeyValuePair<SkillInfo, List<ElementTypeCheck>> cTempCheck in cElementCheckList)
		{
			UserInfo.getInstance().ElementCheckListInit();
			SkillInfo cVisitSkill = cTempCheck.Key;
			List<ElementTypeCheck> cSkillEleList = cTempCheck.Value;

			int nStandardCount = cSkillEleList.Count;
			int nCompareCount = 0;

			// Greedy matching: each required element takes the first unclaimed formation hero of
			// that element, marks it done and records that hero's code on the requirement. Within
			// a pass a hero is claimed at most once.
			for(int i = 0; i < cSkillEleList.Count; i++)
			{
				for(int j= 0; j < cTempEli.Count; j++)
				{
					if(cTempEli[j].m_IsDone)
						continue;

					if (cSkillEleList[i].m_element == cTempEli[j].m_element)
					{
						nCompareCount = nCompareCount + 1;
						cTempEli[j].m_IsDone = true;
						cSkillEleList[i].m_nHeroCode = cTempEli[j].m_nHeroCode;
						break;
					}
				}
			}

			// Example: requirement 112 against formation heroes of elements 1 and 2 matches 2 of
			// 3, so the skill is left out.
			if(nCompareCount == nStandardCount)
			{
				cPossibleList.Add(cVisitSkill);
			}
		}

		for (int i = 0; i < cSentenceSkillList.Count; i++)
			cPossibleList.Add(cSentenceSkillList[i]);

		// Sorted by m_nGroup ascending. List.Sort is not stable, so skills in the same group have
		// no fixed order.
		cPossibleList.Sort(delegate(SkillInfo X, SkillInfo Y)
			{
				if(X.m_nGroup > Y.m_nGroup) return 1;
				else if(X.m_nGroup < Y.m_nGroup) return -1;

				return 0;
			});

		return cPossibleList;
	}
}
