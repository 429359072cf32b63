/*
 * Lays out an item's skills into two grids of UIAvatarSkill_ItemSlot. The first Init turns the
 * scene's dummy slot plus one clone into two active slots and clones five passive slots, and every
 * Init then resets all of them. SetSkill_Info parses the item's attribute string as
 * comma-separated "skillID:level" pairs and fetches all SkillInfos in one SkillManager call. It
 * fills the active slots and then the passive slots in string order, and gives the leftover slots
 * a lock description by grade. SkillLevelUpBright and InitSkillToggle pass a single call on to
 * every slot.
 */
using UnityEngine;
using Common;
using System.Collections.Generic;
using System;

public class UIAvatarSkill_Info : MonoBehaviour {

	[HideInInspector]
	public long m_lAvatarSeqID;

	List<UIAvatarSkill_ItemSlot> m_cActiveSkillSlotList;
	List<UIAvatarSkill_ItemSlot> m_cPassiveSkillSlotList;

	public UIAvatarSkill_ItemSlot m_cDummySlot;
	public UIGrid m_cActiveSkillGrid;
	public UIGrid m_cPassiveSkillGrid;

	/// <summary>
	/// Keeps later Init calls reusing the same slots instead of cloning again.
	/// </summary>
	bool m_bFirstInit =  true;

	public void Init () {
		m_lAvatarSeqID = 0;

		int i = 0;

		if (m_bFirstInit) {
			UIAvatarSkill_ItemSlot tSlot = null;
			GameObject tSlotObject = null;

			m_cActiveSkillSlotList = new List<UIAvatarSkill_ItemSlot>();
			m_cPassiveSkillSlotList = new List<UIAvatarSkill_ItemSlot>();

			// Returning here leaves m_bFirstInit true, so the next Init recreates the lists and
			// tries again.
			if(null == m_cDummySlot) return;//없으면 아에 세팅이 불가능하리라..

			// The dummy itself becomes the first active slot, so it is moved under the active
			// grid.
			m_cDummySlot.transform.parent = m_cActiveSkillGrid.transform;

			m_cActiveSkillSlotList.Add (m_cDummySlot);

			tSlotObject = UnityEngine.Object.Instantiate(m_cDummySlot.gameObject) as GameObject;
			tSlotObject.name = "DummySlot2";
			tSlotObject.transform.parent = m_cActiveSkillGrid.transform;
			tSlotObject.transform.localScale = Vector3.one;
			tSlot = tSlotObject.GetComponent<UIAvatarSkill_ItemSlot> ();

			if (null != tSlot) {
				m_cActiveSkillSlotList.Add (tSlot);
			}

			// Clones five passive slots named DummySlot1 to DummySlot5 under the passive grid.
			for (i = 0; i < 5; ++i) {
				tSlotObject = UnityEngine.Object.Instantiate(m_cDummySlot.gameObject) as GameObject;
				tSlotObject.name = string.Format("DummySlot{0}", i + 1);
				tSlotObject.transform.parent = m_cPassiveSkillGrid.transform;
				tSlotObject.transform.localScale = Vector3.one;
				tSlot = tSlotObject.GetComponent<UIAvatarSkill_ItemSlot> ();

				if (null != tSlot) {
					m_cPassiveSkillSlotList.Add (tSlot);
				}
			}

			m_bFirstInit = false;
		}

		for(i = 0; i < m_cActiveSkillSlotList.Count; ++i) {
			m_cActiveSkillSlotList[i].Init ();
		}
		for(i = 0; i < m_cPassiveSkillSlotList.Count; ++i) {
			m_cPassiveSkillSlotList[i].Init ();
		}

		// Reposition lays out the grid children again after the slots have been reset.
		m_cActiveSkillGrid.Reposition ();
		m_cPassiveSkillGrid.Reposition ();
	}

	public void SkillLevelUpBright () {
		int i = 0;
		for (i = 0; i < m_cActiveSkillSlotList.Count; ++i) {
			m_cActiveSkillSlotList [i].SkillSlotBright ();
		}

		for (i = 0; i < m_cPassiveSkillSlotList.Count; ++i) {
			m_cPassiveSkillSlotList [i].SkillSlotBright ();
		}
	}

	public void SetSkill_Info (InvenItemInfo _cInvenItem, int _nCharacterCode, bool _bIsMine = true) {
		// Init runs first, so every early return below leaves all slots blank and locked.
		Init ();

		if (_cInvenItem.m_lSequence <= 0) {
			return;
		}
		if(_cInvenItem.cItem.attribute == null || _cInvenItem.cItem.attribute.Length <= 0) {
			return;
		}

		m_lAvatarSeqID = _cInvenItem.m_lSequence;

		SkillManager cSkillManager = ManagerBase<SkillManager>.getInstance ();
		SkillInfo tSkillInfo = null;
		// For example, "101:3,205:1" yields skill IDs 101 and 205 with levels 3 and 1.
		string[] saSkillPaser = _cInvenItem.cItem.attribute.Split(',');
		string[] tSkillInfo_str = null;
	
		List<int> SkillIDList = new List<int>();
		int nSlotCount = 0;
		for (int i = 0; i < saSkillPaser.Length; i++) {
			tSkillInfo_str = saSkillPaser[i].Split(':');
			if (tSkillInfo_str == null) {
				continue;
			}
			SkillIDList.Add(int.Parse(tSkillInfo_str[0]));
		}
		
		Dictionary<int, SkillInfo> tSkillDic = cSkillManager.getItems ( SkillIDList );
		SkillIDList = null;

		// If the number of fetched entries differs from the number of pairs, nothing is filled and
		// every slot stays blank.
		if (tSkillDic == null || tSkillDic.Count != saSkillPaser.Length) {
			return;
		}

		for (int i = 0; i < saSkillPaser.Length; i++) {
			tSkillInfo_str = saSkillPaser [i].Split (':');
			if(tSkillInfo_str == null) {
				continue;
			}

			if( !tSkillDic.ContainsKey( int.Parse( tSkillInfo_str[0] ) ) ) {
				continue;
			}
			tSkillInfo = tSkillDic [int.Parse (tSkillInfo_str [0])];
			if (tSkillInfo == null) {
				continue;
			}

			if (!tSkillInfo.isActiveSkill ()) {
				continue;
			}

			// The level from the attribute string is written onto the SkillInfo object returned by
			// the manager, before the slot stores its own clone.
			tSkillInfo.m_shLevel = short.Parse (tSkillInfo_str [1]);

			InvenHeroInfo tTargetHeroInfo = null;

			if(_bIsMine) {
				// The hero is looked up in the player's own list or in another player's list,
				// depending on _bIsMine. The cooldown percentage comes from that hero's ability,
				// or is 0 when no hero is found.
				tTargetHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)_nCharacterCode);
			}
			else {
				tTargetHeroInfo = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey((long)_nCharacterCode);
			}

			if(null != tTargetHeroInfo) {
				tSkillInfo.m_fSkillCoolDown_Per = SkillInfo.GetSkillCoolPer (tTargetHeroInfo.getAbillity ());
			}
			else {
				tSkillInfo.m_fSkillCoolDown_Per = 0;
			}

			m_cActiveSkillSlotList[nSlotCount].SetSkillSlot (tSkillInfo);
			m_cActiveSkillSlotList[nSlotCount].SetItemInfo (_cInvenItem);
			// Own items get no tooltip, so clicking their slots opens the level-up popup in
			// UIAvatarSkill_ItemSlot.OnClick instead.
			m_cActiveSkillSlotList[nSlotCount].m_bIsNeedDescToolTip = !_bIsMine;
			nSlotCount++;
		}

		// With zero or one active skill, the next active slot gets the RARE lock text. For
		// example, one active skill fills slot 0 and locks slot 1.
		if (nSlotCount <= 1) {
			m_cActiveSkillSlotList[nSlotCount].SetLockDesc(COMMONTYPE.eGRADE.RARE);
		}

		nSlotCount = 0;
		for (int i = 0; i < saSkillPaser.Length; i++) {
			tSkillInfo_str = saSkillPaser [i].Split (':');
			if(tSkillInfo_str == null) {
				continue;
			}

			if( !tSkillDic.ContainsKey( int.Parse( tSkillInfo_str[0] ) ) ) {
				continue;
			}
			tSkillInfo = tSkillDic [int.Parse (tSkillInfo_str [0])];
			if (tSkillInfo == null) {
				continue;
			}

			if (tSkillInfo.isActiveSkill ()) {
				continue;
			}

			tSkillInfo.m_shLevel = short.Parse (tSkillInfo_str [1]);

			m_cPassiveSkillSlotList[nSlotCount].SetSkillSlot (tSkillInfo);
			m_cPassiveSkillSlotList[nSlotCount].SetItemInfo (_cInvenItem);
			m_cPassiveSkillSlotList[nSlotCount].m_bIsNeedDescToolTip = !_bIsMine;
			nSlotCount++;
		}		

		// Lock text starts at the last filled passive slot. With 2 passives, i runs from 1 to 4
		// and the grades are (eGRADE)2 to 5. SetLockDesc only sets the label and toggle, so a
		// filled slot keeps its skill panel.
		for(int i = Mathf.Max(0, nSlotCount - 1); i < m_cPassiveSkillSlotList.Count; ++i) {
			m_cPassiveSkillSlotList[i].SetLockDesc((COMMONTYPE.eGRADE)(i + 1));
		}
	}

	/// <summary>
	/// Deselects every slot through SetToggle(false), which also disables each toggle.
	/// </summary>
	public void InitSkillToggle () {
		for(int i = 0; i < m_cActiveSkillSlotList.Count; ++i) {
			m_cActiveSkillSlotList[i].SetToggle (false);
		}
		for(int i = 0; i < m_cPassiveSkillSlotList.Count; ++i) {
			m_cPassiveSkillSlotList[i].SetToggle (false);
		}
	}

	public virtual void OnDestroy () {
		Util.Del (ref m_cActiveSkillSlotList);
		Util.Del (ref m_cPassiveSkillSlotList);
	}
}
