/*
 * Shows one arena hero in a slot: its level, portrait, element icon and active-skill icon, plus a
 * skill tooltip on request. Init blanks every widget and forgets the stored skill. SetData fills
 * the widgets from an InvenHeroInfo and keeps the hero's active skill. ShowSkillTip reads that
 * stored skill, so it does nothing until a SetData call has found one.
 */
using UnityEngine;

public class ArenaMyHeroSlot : MonoBehaviour {

	public UILabel			m_lbCharLv = null;
	public UISprite			m_sprSkillIcon = null;
	public UISprite			m_sprCharIcon = null;
	public UISprite			m_sprCharElement = null;
	
	/// <summary>
	/// Skill found by the last SetData call; ShowSkillTip returns early while it is null.
	/// </summary>
	private SkillInfo		m_cSkillInfo = null;
	
	public void Init()
	{
		m_cSkillInfo = null;
			
		m_lbCharLv.text = string.Empty;
		m_sprSkillIcon.spriteName = string.Empty;		
		m_sprCharIcon.spriteName = string.Empty;
		m_sprCharElement.spriteName = string.Empty;	
	}
	
	public void SetData( InvenHeroInfo _Info )
	{
		if( _Info == null )
			return;
		
		m_lbCharLv.text = _Info.level.ToString();
		
		// The portrait prefers the equipped avatar item's art. With no avatar item, the base hero
		// art is used and the element falls back to Normal. If the avatar item has no AVATAR item
		// base, the hero art is used and the element sprite keeps whatever name it had before.
		InvenItemInfo em = _Info.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.AVATAR);
		HeroInfo hi = _Info.getHeroInfo();
		
		if (em != null)
		{
			ItemBase ib = em.getItemInfo(ITEMTYPE.eBASE.AVATAR, false);
			{
				if (ib != null)
				{
					Common.Util.SetAtlasImg(ref m_sprCharIcon, ib.getResPath(9), ib.getResPath(10), false);	
					m_sprCharElement.spriteName = UI_Manager.Instance.GetAttributeImageName( ib.m_eAttr );			
				}
				else
				{
					if (hi != null)
					{
						Common.Util.SetAtlasImg(ref m_sprCharIcon, hi.getResPath(9), hi.getResPath(10), false);						
					}
				}
			}
		}
		else
		{
			if (hi != null)
			{
				Common.Util.SetAtlasImg(ref m_sprCharIcon, hi.getResPath(9), hi.getResPath(10), false);						
			}
			
			m_sprCharElement.spriteName = UI_Manager.Instance.GetAttributeImageName( eELEMENTTYPE.Normal );
		}
		
		// Overwritten on each call, so a hero with no active skill clears the stored skill while
		// the skill icon keeps its last sprite.
		m_cSkillInfo = _Info.getEquipActiveSkill( false );
		
		if( m_cSkillInfo != null )
		{
			Common.Util.SetAtlasImg(ref m_sprSkillIcon, m_cSkillInfo.getResPath(8), m_cSkillInfo.getResPath(9), false);
		}
	}
	
	public void OnDestroy() 
	{
		Common.Util.Del<UILabel>(  ref m_lbCharLv ); 
		Common.Util.Del<UISprite>( ref m_sprSkillIcon ); 
		Common.Util.Del<UISprite>( ref m_sprCharIcon );
		Common.Util.Del<UISprite>( ref m_sprCharElement );
	}
	
	void ShowSkillTip( GameObject _sender )
	{
		if( m_cSkillInfo == null )
			return;

		AudioSource aS = sAudioManager.getInstance().EffectSoundPlay(StringTable.SE_VOICE, true);
				
		string		text = string.Format("[{0}]Lv.{1} [{2}]{3}[-]",
											NGUIText.EncodeColor( new Color(1.0f, 1.0f, 0.0f) ),
											m_cSkillInfo.m_shLevel,
											m_cSkillInfo.m_strName,
											NGUIText.EncodeColor( new Color(0.0f, 1.0f, 0.0f) ),
											m_cSkillInfo.m_shMaxLevel);
		
		
		// The tooltip describes the skill at its maximum level and is placed at this slot's world
		// position.
		GameTooltip.Show( eTooltipType.TT_DETAIL_1, text, m_cSkillInfo.GetSkillDescription( m_cSkillInfo.m_shMaxLevel ), this.transform.position );
	}
}
