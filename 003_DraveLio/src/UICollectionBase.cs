using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One menu of the collection screen. It keeps a grid of item slots cloned from one original
/// slot, reusing the slots on every refresh and hiding those not needed.
/// </summary>
public class UICollectionBase : MonoBehaviour
{
	public UIScrollView m_cScrollView;
	public UIGrid m_cGrid;
	public GameObject m_gObjOriSlot;
	public UIImageTabButtonInstance[] m_cTabButtons;

	protected List<UIItemSlot> m_cSlotList = new List<UIItemSlot>();
	protected int m_nSelectTab = 0;

	/// <summary>
	/// Returns the slot at _nIdx, cloning the original slot under the grid when the pool is
	/// too short. The slot is shown and cleared.
	/// </summary>
	protected UIItemSlot GetSlot(int _nIdx)
	{
		while (m_cSlotList.Count <= _nIdx)
		{
			GameObject gObj = NGUITools.AddChild(m_cGrid.gameObject, m_gObjOriSlot);
			gObj.name = string.Format("Slot{0:D3}", m_cSlotList.Count);
			m_cSlotList.Add(gObj.GetComponent<UIItemSlot>());
		}

		UIItemSlot cSlot = m_cSlotList[_nIdx];
		cSlot.gameObject.SetActive(true);
		cSlot.Init();
		return cSlot;
	}

	/// <summary>
	/// Hides the pooled slots from _nCount on, and lays the grid out again from the top.
	/// </summary>
	protected void EndSlots(int _nCount)
	{
		for (int i = _nCount; i < m_cSlotList.Count; ++i)
			m_cSlotList[i].gameObject.SetActive(false);

		m_cGrid.Reposition();
		m_cScrollView.ResetPosition();
	}

	/// <summary>
	/// Highlights the tab button at _nTab and remembers it.
	/// </summary>
	protected void SelectTab(int _nTab)
	{
		m_nSelectTab = _nTab;
		if (m_cTabButtons == null)
			return;

		for (int i = 0; i < m_cTabButtons.Length; ++i)
			m_cTabButtons[i].Active = (i == _nTab);
	}

	public virtual void OnDestroy()
	{
		Common.Util.Del(ref m_cScrollView);
		Common.Util.Del(ref m_cGrid);
		Common.Util.Del(ref m_gObjOriSlot);
		Common.Util.Del(ref m_cTabButtons);
		Common.Util.Del(ref m_cSlotList);
	}
}
