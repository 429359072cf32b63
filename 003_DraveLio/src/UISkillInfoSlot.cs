/*
 * Lightweight skill-icon slot. SetSkillSlot resets the slot, activates its object, stores the
 * SkillInfo and loads the icon, and OnClickSkillSlot shows a tooltip built from that stored skill
 * with its level-1 description.
 */
using UnityEngine;
using Common;

public class UISkillInfoSlot : MonoBehaviour {

	public UISprite m_sprSkillImg;

	SkillInfo m_cSkillInfo;
	int m_nMaxLevel;

	public void ResetInfo() {
		m_nMaxLevel = 0;

		//이미지 날려주고..
		m_sprSkillImg.spriteName =  string.Empty;

		m_cSkillInfo = null;
	}
	
	public void SetSkillSlot (SkillInfo _cSkillInfo, int _nMaxLevel = 0) {
		ResetInfo ();
		SetActive (true);

		m_cSkillInfo = _cSkillInfo;

		// Active skills use the caller's max level, which defaults to 0, and passives use the
		// skill's own max.
		m_nMaxLevel = _cSkillInfo.isActiveSkill() ? _nMaxLevel : m_cSkillInfo.m_shMaxLevel;

		string atlasPath = _cSkillInfo.getResPath (8);
		string spriteName = _cSkillInfo.getResPath (9);
		Common.Util.SetAtlasImg (ref m_sprSkillImg, atlasPath, spriteName, false);
	}

	public void OnClickSkillSlot () {
		if(null == m_cSkillInfo) {
			return;
		}

		if(0 >= m_cSkillInfo.m_nUID) {
			return;
		}

		// The title always shows level 1, to match the level-1 description passed below.
		string strName = string.Format ("[{0}]Lv. {1} {2}", NGUIText.EncodeColor (new Color (1f, 1f, 0f)), 1, m_cSkillInfo.m_strName, NGUIText.EncodeColor (new Color (0f, 1f, 0f)), m_nMaxLevel);
		GameTooltip.Show (eTooltipType.eTooltip_DEM, strName, m_cSkillInfo.GetSkillDescription(1), this.transform.position);
	}

	public void SetActive(bool _Active)
	{
		gameObject.SetActive(_Active);
	}

	public virtual void OnDestroy() {
		//Sprite
		Util.Del (ref m_sprSkillImg);

		Util.Del (ref m_cSkillInfo);
	}
}
