using UnityEngine;
using Common;

/// <summary>
/// The "under construction" popup of contents not open yet: a message and a button that closes it.
/// </summary>
public class PopupConstruction : UIPopupBase
{
	public UILabel	m_lblMessage	= null;

	public override void OpenPopup()
	{
		base.OpenPopup();

		m_lblMessage.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("PopupConstruction");
	}

	void OnClose()
	{
		ClosePopup();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<UILabel>(ref m_lblMessage);
	}
}
