/*
 * Base NGUI slot that shows one skill. Init blanks the widgets and cached fields, and SetSkillSlot
 * copies the UID, name, levels, description and icon paths out of a SkillInfo and loads the icon.
 * OnClick builds a tooltip from those cached fields, so they are the state subclasses share when
 * they override these methods and call the base versions. The grade, attribute, level label, mark
 * and disable-cover widgets are null-checked, but m_sprAvatarSkillImg is used directly and must be
 * assigned.
 */
using UnityEngine;
using Common;

public class UIAvatarSkill_BaseSlot : MonoBehaviour {
	public UISprite m_sprAvatarSkillGrade;
	public UISprite m_sprAvatarSkillImg;
	public UISprite m_sprMark;

	public UISprite m_sprAttribute;

	public UILabel m_lblSkillLv;

	public UISprite m_sprDisableCover;



	[HideInInspector]
	public int m_nAvatarSkillUID;
	[HideInInspector]
	public string m_strAvatarSkillName = string.Empty;
	[HideInInspector]
	public short m_shAvatarSkillLv;
	[HideInInspector]
	public short m_shAvatarMaxSkillLv;
	[HideInInspector]
	public string m_strSkillDesc = string.Empty;
	[HideInInspector]
	public bool m_bIsActiveSkill;
	public bool m_bIsNeedDescToolTip = true;

	[HideInInspector]
	public string m_strAtlasPath = string.Empty;
	[HideInInspector]
	public string m_strSpriteName = string.Empty;

	public virtual void Init () {
		if(m_sprAvatarSkillGrade != null) {
			m_sprAvatarSkillGrade.spriteName = string.Empty;
		}
		// This widget has no null check here or in SetSkillSlot.
		m_sprAvatarSkillImg.spriteName = string.Empty;

		if(m_sprAttribute != null) {
			m_sprAttribute.spriteName = string.Empty;
		}

		if(m_lblSkillLv != null) {
			m_lblSkillLv.text = string.Empty;
		}

		if(m_sprMark != null) {
			m_sprMark.gameObject.SetActive(false);
		}

		// A UID of 0 marks the slot as empty, and click handlers ignore a UID of 0 or less.
		m_nAvatarSkillUID = 0;
		m_shAvatarSkillLv = 0;
		m_shAvatarMaxSkillLv = 0;
		m_strSkillDesc = string.Empty;

		m_strAtlasPath = string.Empty;
		m_strSpriteName = string.Empty;

		m_bIsActiveSkill = false;
	}

	public virtual void SetSkillSlot (SkillInfo _cSkillInfo) {
		m_nAvatarSkillUID = _cSkillInfo.m_nUID;
		m_strAvatarSkillName = _cSkillInfo.m_strName;
		m_shAvatarSkillLv = _cSkillInfo.m_shLevel;
		m_shAvatarMaxSkillLv = _cSkillInfo.m_shMaxLevel;
		// The description is fetched for the level copied just above, so it matches the level
		// label.
		m_strSkillDesc = _cSkillInfo.GetSkillDescription (m_shAvatarSkillLv);

		if (m_lblSkillLv != null) {
			m_lblSkillLv.text = string.Format (AvatarManageUtil.AvatarManageStr.STR001, _cSkillInfo.m_shLevel);
		}

		if (m_sprAttribute != null) {
			m_sprAttribute.spriteName = UI_Manager.Instance.GetAttributeImageName (_cSkillInfo.m_eElement);
		}

		m_strAtlasPath = _cSkillInfo.getResPath (8);
		m_strSpriteName = _cSkillInfo.getResPath (9);
		Common.Util.SetAtlasImg (ref m_sprAvatarSkillImg, m_strAtlasPath, m_strSpriteName, false);

		m_bIsActiveSkill = _cSkillInfo.isActiveSkill ();
	}

	public virtual void OnClick () {
		if (!m_bIsNeedDescToolTip) {
			return;
		}
		// Empty slots (UID 0 or less) show no tooltip.
		if(0 >= m_nAvatarSkillUID) {
			return;
		}

		AudioSource source = sAudioManager.getInstance ().EffectSoundPlay ("GUI_Click", true);

		// The title starts with yellow "Lv. current name". When the level is below max, a green "→
		// Lv. max" is appended, so level 3 of max 5 reads "Lv. 3 name → Lv. 5".
		string strName = string.Format ("[{0}]Lv. {1} {2}", NGUIText.EncodeColor (new Color (1f, 1f, 0f)), m_shAvatarSkillLv, m_strAvatarSkillName);
		if (m_shAvatarSkillLv < m_shAvatarMaxSkillLv) {
			strName = string.Format ("{0} → [{1}]Lv. {2}",strName , NGUIText.EncodeColor (new Color (0f, 1f, 0f)), m_shAvatarMaxSkillLv);
		}
		GameTooltip.Show (eTooltipType.eTooltip_DEM, strName, m_strSkillDesc, this.transform.position);
	}

	/// <summary>
	/// The cover is optional, and the call does nothing when it is not assigned.
	/// </summary>
	public void SetDisableCover (bool _bEnable) {
		if (m_sprDisableCover != null) {
			m_sprDisableCover.gameObject.SetActive (_bEnable);
		}
	}

	public virtual void OnDestroy () {
		Util.Del (ref m_sprAvatarSkillGrade);
		Util.Del (ref m_sprAvatarSkillImg);
		Util.Del (ref m_sprMark);

		Util.Del (ref m_sprAttribute);
		Util.Del (ref m_lblSkillLv);

		Util.Del (ref m_strAvatarSkillName);
		Util.Del (ref m_strSkillDesc);

		Util.Del (ref m_strAtlasPath);
		Util.Del (ref m_strSpriteName);
	}
}
