/*
 * Fills one arena hero slot from an owned hero's inventory record: a level label, a portrait, an
 * element badge and icons for up to two active skills. Init clears the display and the stored
 * skills. SetData then reads the equipped avatar item for the skill cap and element, picks the
 * portrait source, and stores the first two active equipped skills. ShowSkillTip chooses one
 * stored skill by button index and builds a tooltip from it and the cap.
 */
using UnityEngine;

public class ArenaHeroSlot : MonoBehaviour
{
	public UILabel m_lbCharLv;
	public UISprite m_sprSkillIcon_1;
	public UISprite m_sprSkillIcon_2;
	public UISprite m_sprCharIcon;
	public UISprite m_sprCharElement;

	/// <summary>
	/// Skill level cap taken from the equipped avatar item. It stays 0 when no avatar item
	/// resolves, and the tooltip then shows 0 as the maximum.
	/// </summary>
	private int m_nSkillMaxLevel;
	private SkillInfo m_cSkillInfo_1;
	private SkillInfo m_cSkillInfo_2;

	public void Init()
	{
		m_nSkillMaxLevel = 0;
		m_cSkillInfo_1 = null;
		m_cSkillInfo_2 = null;
		m_lbCharLv.text = string.Empty;
		m_sprSkillIcon_1.spriteName = string.Empty;
		m_sprSkillIcon_2.spriteName = string.Empty;
		m_sprCharIcon.spriteName = string.Empty;
		m_sprCharElement.spriteName = string.Empty;
	}

	public void SetData(InvenHeroInfo _Info)
	{
		if(_Info == null)	return;

		m_lbCharLv.text = _Info.level.ToString();
		HeroInfo clHero =_Info.getHeroInfo();
		
		ItemBase clItem = null;
		ItemBase clCostumeBase = _Info.GetCostumeItem();
		// Stays Normal when the hero has no equipped avatar item, or that record yields no avatar
		// item.
		eELEMENTTYPE attType = eELEMENTTYPE.Normal;
		InvenItemInfo iteminfo = _Info.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		if(iteminfo != null)
		{
			clItem = iteminfo.getItemInfo(ITEMTYPE.eBASE.AVATAR);
			if(clItem != null)
			{
				m_nSkillMaxLevel = clItem.m_nSkillMaxLevel;
				attType = clItem.m_eAttr;
			}
		}

		// Portrait priority is the costume item, then the avatar item, then the hero's own icon.
		if(clCostumeBase == null)
			clCostumeBase = clItem;

		if(clCostumeBase != null)
		{
			Common.Util.SetAtlasImg(ref m_sprCharIcon, clCostumeBase.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), clCostumeBase.getResPath(ObjectStats.IDX_RES_ICON));
		}
		else
			Common.Util.SetAtlasImg(ref m_sprCharIcon, clHero.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), clHero.getResPath(ObjectStats.IDX_RES_ICON));

		m_sprCharElement.spriteName = UI_Manager.Instance.GetAttributeImageName(attType);

		// Skill
		System.Collections.Generic.List<SkillInfo>	vSkillinfos= _Info.GetEquipSkillInfos();
		if(vSkillinfos != null )
		{
			if( vSkillinfos.Count > 0 )
			{
				for( int k = 0 ; k < vSkillinfos.Count; k++ )
				{
					if(vSkillinfos[k].isActiveSkill() == false ) continue;
						
					// Slot 1 is filled only while it is null, so Init must clear it before a
					// repeat SetData. With skills A (passive) and B, C, D (active), slot 1 gets B,
					// slot 2 gets C, and the break stops the loop before D.
					if(m_cSkillInfo_1 == null)
					{
						m_cSkillInfo_1 = vSkillinfos[k];
						if(m_cSkillInfo_1 != null)
						{
							Common.Util.SetAtlasImg(ref m_sprSkillIcon_1,  m_cSkillInfo_1.getResPath(SkillInfo.IDX_RES_ICON_ATLAS), m_cSkillInfo_1.getResPath(SkillInfo.IDX_RES_ICON_NAME));
						}
					}
					else
					{
						m_cSkillInfo_2 = vSkillinfos[k];
						if(m_cSkillInfo_2 != null)
						{
							Common.Util.SetAtlasImg(ref m_sprSkillIcon_2,  m_cSkillInfo_2.getResPath(SkillInfo.IDX_RES_ICON_ATLAS), m_cSkillInfo_2.getResPath(SkillInfo.IDX_RES_ICON_NAME));
						}

						break;
					}
				}
			}
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del(ref m_lbCharLv);
		Common.Util.Del(ref m_sprSkillIcon_1);
		Common.Util.Del(ref m_sprSkillIcon_2);
		Common.Util.Del(ref m_sprCharIcon);
		Common.Util.Del(ref m_sprCharElement);
	}


	private void ShowSkillTip(GameObject _gObjsender)
	{
		UIOneButtonInstance	clBottomButton = _gObjsender.GetComponent<UIOneButtonInstance>();
		if(clBottomButton == null )	return;

		SkillInfo	tmp=null;
		 // Index 1 or 2 picks a stored skill. Any other index leaves tmp null, and the method
		 // returns with no sound and no tooltip.
		 switch( clBottomButton.m_nBtnIndex)
		{
			case 1: tmp = m_cSkillInfo_1; break;
			case 2:	tmp = m_cSkillInfo_2; break;

		}
		
		if( tmp == null )	return;


		AudioSource source = sAudioManager.getInstance().EffectSoundPlay( "sound_system_reset");

		string	tempText = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("Guide_UI37"),
			NGUIText.EncodeColor(new Color(1.0f,1.0f,0.0f)), // 노랑강조
						tmp.m_shLevel,
			tmp.m_strName,
			NGUIText.EncodeColor(new Color(0,1.0f,0)),
			m_nSkillMaxLevel);

		// 툴팁 만들 때 함수사용
		GameTooltip.Show(eTooltipType.Normal_Type2,tempText, tmp.GetSkillDescription(tmp.m_shLevel), transform.position);


	}
}
