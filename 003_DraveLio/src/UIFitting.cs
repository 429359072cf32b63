using UnityEngine;
using Common;

/// <summary>
/// The fitting room screen, where a hero tries on and buys costumes. OnMoveDirectly opens it on the
/// costume list of the given hero.
/// </summary>
public class UIFitting : UIBaseInstance
{
	public UIFittingDetail	m_cDetail		= null;

	private long			m_lCharUID		= 0;

	public void OnMoveDirectly(long _lCharUID)
	{
		m_lCharUID = _lCharUID;

		InvenHeroInfo cInvenHeroInfo = BaseListManager<InvenHeroManager, InvenHeroInfo, long>.getInstance().getValueWithKey(_lCharUID);
		if (cInvenHeroInfo == null)
			return;

		m_cDetail.gameObject.SetActive(true);
		m_cDetail.SetHeroInfo(cInvenHeroInfo);
		m_cDetail.RefreshCostumeList();
	}

	public override void Close()
	{
		// Takes off whatever was only being tried on.
		if (m_lCharUID != 0)
			m_cDetail.Restore();
		m_lCharUID = 0;

		base.Close();
	}

	public override void OnDestroy()
	{
		base.OnDestroy();

		Util.Del<UIFittingDetail>(ref m_cDetail);
	}
}
