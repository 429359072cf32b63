/*
 * Fills one numbered row of the guide list with its icon, title and new-mark. A click is reported
 * as a 0-based index taken from the row's GameObject name.
 */
using UnityEngine;

public class UICommonGuideListSlot : MonoBehaviour
{
	public UISprite m_sprNumIcon;
	public UILabel	m_lbTitle;
	public GameObject m_gObjNew;
	public UILabel	m_lbCount;	//출석일 전용

	public delegate void ClickDelegate(int _nIndex);
	private ClickDelegate m_delegateCiick;

	//-----------------------------------------------------
	public void SetListItem(string _text, bool _bEnabled, ClickDelegate _delegate)
	{
		gameObject.SetActive(true);

		m_delegateCiick = _delegate;
		// The icon sprite follows the object name, so slot "3" uses "Index_Page_3".
		m_sprNumIcon.spriteName = string.Format("Index_Page_{0}", gameObject.name);
		m_lbTitle.text = _text;
		SetNewMark(_bEnabled);
	}
	//-----------------------------------------------------
	public void SetNewMark(bool _bActive)
	{
		m_gObjNew.SetActive(_bActive);
	}
	//-----------------------------------------------------
	public void SetNewMark(int _nCount)
	{
		// A count of 0 or below hides the mark, but the label is still written.
		m_gObjNew.SetActive(_nCount > 0 ? true : false);

		// Counts above 9 show this fixed text instead of the number. For example, 7 shows "7".
		m_lbCount.text = _nCount > 9 ? "100000029" : _nCount.ToString();
	}
	//-----------------------------------------------------
	void OnClickSlot(GameObject _gObjSender)
	{
		if (m_delegateCiick != null)
		{
			// Name "1" gives index 0. A name that is not a number makes int.Parse throw.
			m_delegateCiick(int.Parse(gameObject.name)-1);
		}
	}
	//-----------------------------------------------------
	public void OnDestroy()
	{
		Common.Util.Del<UISprite>(ref m_sprNumIcon);
		Common.Util.Del<UILabel>(ref m_lbTitle);
		Common.Util.Del<GameObject>(ref m_gObjNew);
	}
}
