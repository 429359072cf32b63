/*
 * Sets a raid-difficulty badge once. Awake maps GlobalVariables.g_eRaidStageLevel to a mark sprite
 * name and a text sprite name, sizes both sprites to their pixel size, then removes this
 * component, which runs OnDestroy to clear the two references.
 */
using UnityEngine;

public class UISetRaidDifficultUI : MonoBehaviour 
{
	public UISprite m_sprMark;
	public UISprite m_sprText;

	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	void Awake()
	{
		// A level outside the four cases leaves both sprite names unchanged, though both sprites
		// are still resized.
		switch(GlobalVariables.g_eRaidStageLevel)
		{
			case COMMONTYPE.eDifficultyOfRaid.EASY:
			{
				m_sprMark.spriteName = "raid_mark_02";
				m_sprText.spriteName = "text_beginner";
			}
			break;
			case COMMONTYPE.eDifficultyOfRaid.NORMAL:
			{
				m_sprMark.spriteName = "raid_mark_03";
				m_sprText.spriteName = "text_enhance";
			}
			break;
			case COMMONTYPE.eDifficultyOfRaid.HARD:
			{
				m_sprMark.spriteName = "raid_mark_04";
				m_sprText.spriteName = "text_hero";
			}	
			break;
			case COMMONTYPE.eDifficultyOfRaid.VERY_HARD:
			{
				m_sprMark.spriteName = "raid_mark_05";
				m_sprText.spriteName = "text_boss";
			}
			break;
		}

		m_sprMark.MakePixelPerfect();
		m_sprText.MakePixelPerfect();

		// Destroy(this) removes only this component; the GameObject and the two sprites remain.
		Destroy(this);
	}

	////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	void OnDestroy()
	{
		Common.Util.Del<UISprite>(ref m_sprMark);
		Common.Util.Del<UISprite>(ref m_sprText);
	}
}
