using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Common;

/// <summary>
/// The ten-card direction of a group summon. Each card is dealt with a growing delay and opened by
/// the player; when every card reports its opening, the buy-again row (cost icon and cost) is
/// shown.
/// </summary>
public class GachaDirection_10 : MonoBehaviour
{
	public UIGachaResultItemSlot[]	m_arrSlot				= null;
	public float					m_fSlotDelay			= 0.1f;		// 카드 사이 간격(초).

	public GameObject				m_gObjAgainRoot			= null;
	public UISprite					m_sprCostIcon			= null;
	public UILabel					m_lblCost				= null;

	private int						m_nSlotCount			= 0;
	private int						m_nOpenCount			= 0;

	public IEnumerator StartGachaDirection(List<Item> _listItem)
	{
		gameObject.SetActive(true);

		if (m_gObjAgainRoot != null)
			m_gObjAgainRoot.SetActive(false);

		m_nOpenCount	= 0;
		m_nSlotCount	= 0;

		for (int i = 0; i < m_arrSlot.Length; ++i)
		{
			m_arrSlot[i].Init(this);

			ItemBase cItemBase = (i < _listItem.Count) ? ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_listItem[i].code) : null;
			m_arrSlot[i].gameObject.SetActive(cItemBase != null);
			if (cItemBase == null)
				continue;

			m_arrSlot[i].SetSlotInfo(_listItem[i].sequence, cItemBase, m_fSlotDelay * i);
			++m_nSlotCount;
		}

		// Waits until the last card has been dealt.
		yield return new WaitForSeconds(m_fSlotDelay * m_nSlotCount);
	}

	/// <summary>
	/// Called by a card once its opening ends.
	/// </summary>
	public void AddOpenCount()
	{
		++m_nOpenCount;

		if (m_nOpenCount >= m_nSlotCount && m_gObjAgainRoot != null)
			m_gObjAgainRoot.SetActive(true);
	}

	/// <summary>
	/// Clears the cards and hides the direction.
	/// </summary>
	public void Remove()
	{
		StopAllCoroutines();

		for (int i = 0; i < m_arrSlot.Length; ++i)
			m_arrSlot[i].gameObject.SetActive(false);

		if (m_gObjAgainRoot != null)
			m_gObjAgainRoot.SetActive(false);

		m_nSlotCount	= 0;
		m_nOpenCount	= 0;

		gameObject.SetActive(false);
	}

	public void OnDestroy()
	{
		Util.Del<UIGachaResultItemSlot>(ref m_arrSlot);
		Util.Del<GameObject>(ref m_gObjAgainRoot);
		Util.Del<UISprite>(ref m_sprCostIcon);
		Util.Del<UILabel>(ref m_lblCost);
	}
}
