/*
 * One row in a language list. SetData writes the display string for a language code into the
 * label. Selected switches the row between highlighted and normal styling. OnDestroy hands both
 * widgets to Common.Util.Del.
 */
using UnityEngine;

public class UILangSlot : MonoBehaviour
{
	private static int ENABLE_FONT_SIZE;
	private static int DISABLE_FONT_SIZE;
	private static Color32 DisableColor = new Color32(215, 169, 103, 255);
	private static Color32 EnableColor = new Color32(255, 255, 170, 255);

	public UILabel m_lbLang;
	public UISprite m_sprSelect;
	
	public void SetData( COMMONTYPE.eLangCode _eCode )
	{
		m_lbLang.text = StringEnum.GetStringValue(_eCode);
	}

	void Enable(bool _enable)
	{
	}
	
	public void Selected( bool _bSelect )
	{
		// Selected uses the over sprite, bold text at size 26 and EnableColor; otherwise the
		// default sprite, normal text at size 24 and DisableColor.
		if( _bSelect )
		{
			m_sprSelect.spriteName = "text_list_over";
			m_lbLang.fontStyle = FontStyle.Bold;
			m_lbLang.color = EnableColor;
            m_lbLang.fontSize = 26;
		}
		else
		{
			m_sprSelect.spriteName = "text_list_default";
			m_lbLang.fontStyle = FontStyle.Normal;
			m_lbLang.color = DisableColor;
            m_lbLang.fontSize = 24;
		}
	}

	public void OnDestroy()
	{
		Common.Util.Del<UILabel>( ref m_lbLang );
		Common.Util.Del<UISprite>( ref m_sprSelect );
	}
}
