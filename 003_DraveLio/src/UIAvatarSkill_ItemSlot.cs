/*
 * Item-bound skill slot that adds a name label, a lock panel with grade text, a selection toggle
 * and a fading highlight to the base slot. SetSkillSlot keeps a clone of the SkillInfo and swaps
 * the lock panel for the skill panel. SetItemInfo must come after it, because it reads that clone
 * to build the level label. OnClick either shows the base tooltip or opens and closes the hero
 * screen's skill level-up popup, and uses the toggle to track which slot's popup is open.
 */
using UnityEngine;
using Common;

public class UIAvatarSkill_ItemSlot : UIAvatarSkill_BaseSlot {
	public UILabel m_lblSkillName;

	public UILabel m_lblLockDesc;

	public UISprite m_sprSkillBright;

	public GameObject m_gObjSkill;
	public GameObject m_gObjLock;

	public UIToggle m_toggleMark;

	SkillInfo m_cSkillInfo;
	InvenItemInfo m_cItemInfo;

	public override void Init () {
		base.Init ();

		m_cSkillInfo = null;
		m_sprAvatarSkillImg.spriteName = string.Empty;
		// A reset slot shows the lock panel until SetSkillSlot swaps it back.
		m_gObjSkill.SetActive (false);
		m_gObjLock.SetActive (true);
		if(m_toggleMark != null) {
			m_toggleMark.enabled = true;
		}
		if(m_sprSkillBright != null) {
			m_sprSkillBright.enabled = false;
		}
	}

	public override void SetSkillSlot (SkillInfo _cSkillInfo) {
		base.SetSkillSlot (_cSkillInfo);

		// A clone is stored so that this slot holds its own object, separate from the one passed
		// in.
		m_cSkillInfo = _cSkillInfo.Clone();

		m_gObjSkill.SetActive (true);
		m_gObjLock.SetActive (false);

		m_lblSkillName.text = _cSkillInfo.m_strName;
	}

	public void SkillSlotBright () {
		if (m_toggleMark != null) {
		
			// Only a selected slot flashes: after 0.5 s, BrightSlot repeats every 0.005 s.
			if (m_toggleMark.value) {
				CancelInvoke ("BrightSlot");
				InvokeRepeating ("BrightSlot", 0.5f, 0.005f);
				m_sprSkillBright.enabled = true;
				m_sprSkillBright.alpha = 1;
			}
		}
	}

	void BrightSlot () {
		// Each tick removes 0.01 alpha, so starting from 1 the highlight is gone after about 100
		// ticks, and then the repeat is cancelled.
		m_sprSkillBright.alpha -= 0.01f;
		if (0 >= m_sprSkillBright.alpha) {
			m_sprSkillBright.enabled = false;
			CancelInvoke ("BrightSlot");
		}
	}

	public void SetItemInfo (InvenItemInfo _cItemInfo) {
		m_cItemInfo = _cItemInfo;

		// Active skills take their max level from the item definition, while passives keep the
		// skill's own max.
		if (m_bIsActiveSkill) {
			ItemBase tItem = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cItemInfo.m_nUID);
			if(null != tItem) {
				m_shAvatarMaxSkillLv = (short)tItem.m_nSkillMaxLevel;
			}
		}
		else {
			m_shAvatarMaxSkillLv = m_cSkillInfo.m_shMaxLevel;
		}

		m_lblSkillLv.text = string.Format (AvatarManageUtil.AvatarManageStr.STR001, m_cSkillInfo.m_shLevel);

		// Below max, the label adds "▶ max" to the STR001 text, for example level 2 with max 5. At
		// or above max, the STR002 format replaces the label.
		if(m_cSkillInfo.m_shLevel < m_shAvatarMaxSkillLv) {
			m_lblSkillLv.text = string.Format("{0} ▶ {1}", m_lblSkillLv.text, m_shAvatarMaxSkillLv);
		}
		else {
			m_lblSkillLv.text = string.Format(AvatarManageUtil.AvatarManageStr.STR002, m_cSkillInfo.m_shLevel);
		}
	}

	public void SetLockDesc (COMMONTYPE.eGRADE _eGrade) {
		string strStrID = string.Empty;

		switch(_eGrade) {

		case COMMONTYPE.eGRADE.MAGIC:
			strStrID = AvatarManageUtil.AvatarManageStr.STR005;
			break;
		case COMMONTYPE.eGRADE.RARE:
			strStrID = AvatarManageUtil.AvatarManageStr.STR006;
			break;
		case COMMONTYPE.eGRADE.UNIQUE:
			strStrID = AvatarManageUtil.AvatarManageStr.STR007;
			break;
		case COMMONTYPE.eGRADE.LEGEND:
			strStrID = AvatarManageUtil.AvatarManageStr.STR008;
			break;
		}

		m_lblLockDesc.text = MultiTypeBaseListManager<StringsManager>.getInstance ().getStrings (strStrID);

		if (m_toggleMark != null) {
			// The toggle stays clickable only when the slot holds a skill.
			m_toggleMark.enabled = (0 < m_nAvatarSkillUID);
		}
	}

	public override void OnClick () {
		if (0 >= m_nAvatarSkillUID) {
			return;
		}

		// Other players' items show the tooltip and clear the selection.
		if (m_bIsNeedDescToolTip) {
			SetToggle (false);
			base.OnClick ();
		}
		else {
			AudioSource source = sAudioManager.getInstance ().EffectSoundPlay ("GUI_Click", true);

			UIHeroManage cUIHero = UI_Manager.Instance.GetUI_Script<UIHeroManage>(eUI_InstanceType.EUI_HERO_MANAGE);
			if(null == cUIHero) {
				return; 
			}

			// Clicking the selected slot while the popup is shown closes the popup. Any other
			// click opens it for this slot's skill and item and selects this slot.
			bool bIsOpend = cUIHero.IsShowSkillLevelUpPopup () && m_toggleMark.value;

			if(bIsOpend) {
				cUIHero.m_cSkillLevelUpPop.OnClose ();
			}
			else {
				cUIHero.ShowSkillLevelUpPop (m_cSkillInfo, m_cItemInfo);
			}

			SetToggle (!bIsOpend);			
		}
	}

	public void SetToggle (bool _bSelect) {
		if (m_toggleMark != null) {
			m_toggleMark.enabled = _bSelect;
			// The active sprite's alpha is set by hand, in step with the value.
			m_toggleMark.activeSprite.alpha = _bSelect ? 1.0f : 0.0f;
			m_toggleMark.value = _bSelect;
		}
	}

	public override void OnDestroy () {
		Util.Del (ref m_lblSkillName);
		Util.Del (ref m_lblLockDesc);

		Util.Del (ref m_gObjSkill);
		Util.Del (ref m_gObjLock);
		Util.Del (ref m_toggleMark);

		Util.Del (ref m_cSkillInfo);
		Util.Del (ref m_cItemInfo);

		base.OnDestroy ();
	}
}
