/*
 * One language button: SetInfo stores the language code and shows its string value, and
 * SetButtonType chooses the top, middle or bottom selection sprite.
 */
using UnityEngine;

public class UIChatLanguage : MonoBehaviour {

	public COMMONTYPE.eLangCode m_eLanguage;
	public UILabel				m_cTitle;
	public UISprite				m_sprButton;

	public void SetInfo(COMMONTYPE.eLangCode _eLanguage)
	{
		m_eLanguage = _eLanguage;
		m_cTitle.text = StringEnum.GetStringValue(_eLanguage);
	}

	public void SetButtonType(int _nPosition)
	{

		switch (_nPosition)
		{
			case 0: 
				m_sprButton.spriteName = "UI_Common_SelectUp"; 
				break;
			case 1: 
				m_sprButton.spriteName = "UI_Common_SelectMid1"; 
				break;
			case 2: 
				m_sprButton.spriteName = "UI_Common_SelectDown"; 
				break;
			// Positions other than 0 to 2 log an error and keep the current sprite.
			default:
				Debug.LogError("Wrong ButtonType " + _nPosition + ". ");
				break;
		}
	}

}
