/*
 * Shows one skill icon in a slot and can replay an equip effect by copying that icon onto a second
 * sprite and restarting the tweens under it. SetSkillImg sets the icon and hides the effect
 * sprite, so EquipDirection is what shows the effect again.
 */
using UnityEngine;
using Common;

public class UIActiveSkillSlot_InPartsView : MonoBehaviour {

	#region INSPECTOR_VARIABLE
	public UISprite				m_sprSkillImg;				//보여질 스킬 이미지
	public UISprite				m_sprEquipMark;				
	public UISprite				m_sprDirSKillImg;
	#endregion //INSPECTOR_VARIABLE
	
	#region MEMBER_VARIABLE
	[HideInInspector]
	public	string				m_strSkillTipTitle;			//스킬 툴팁 타이틀

	[HideInInspector]
	public	string				m_strSkillDesk;				//스킬 툴팁 내용
	#endregion //MEMBER_VARIABLE
	
	#region DATA_VARIABLE
	[HideInInspector]
	public	int		m_nSkillUID = -1;
	#endregion //DATA_VARIABLE

	public void SetSkillImg( string _strAtlasPath, string _strSpriteName )
	{
		Util.SetAtlasImg( ref m_sprSkillImg, _strAtlasPath, _strSpriteName );
		if( m_sprDirSKillImg != null )
			m_sprDirSKillImg.gameObject.SetActive( false );
	}

	public void EquipDirection()
	{
		if( m_sprDirSKillImg == null )
			return;

		if( m_sprDirSKillImg.gameObject.activeSelf == false )
			m_sprDirSKillImg.gameObject.SetActive( true );

		// Atlas is copied before the sprite name so the effect sprite finds the same icon the slot
		// is showing.
		m_sprDirSKillImg.atlas = m_sprSkillImg.atlas;
		m_sprDirSKillImg.spriteName = m_sprSkillImg.spriteName;
		
		// Passing true includes inactive children, and resetting each tween before Play restarts
		// the effect from its first frame even if it is mid-play.
		UITweener[] arrtw = m_sprDirSKillImg.GetComponentsInChildren<UITweener>( true );
		if( arrtw != null )
		{
			for( int i = 0 ; i < arrtw.Length ; ++i )
			{
				arrtw[i].ResetToBeginning();
				arrtw[i].Play();
			}
		}
	}
}
