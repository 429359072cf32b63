/*
 * Popup that lists every guild member in an NGUI scroll view with wrapped rows. On the first fill,
 * five slot rows are cloned from the first template. Each fill stores the list, sets the wrap's
 * lower index bound, binds every slot to a row and resets the scroll. A slot's row comes from its
 * y position, and rows past the end of the list are hidden.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class UIContentsGuildMemberInfoPop : MonoBehaviour
{
	private static int	 SLOT_COUNT;
	public List<UIContentsGuildMemberSlot>	m_cContentsGuildMemberSlotList;
	/// <summary>
	/// Makes slot cloning happen once, however often the popup is filled.
	/// </summary>
	private bool							m_bIsMakeDefaultSlots = false;
	public UIScrollView						m_cScrollView;
	public UIWrapContent					m_cWrapContent;
	public List<ContentsGuildMemberUIInfo>	m_cContentsGuildMemberList;

	private void Init()
	{
		if(!m_bIsMakeDefaultSlots)
		{
			// With no slot list, nothing is cloned and the flag stays false, so a later call tries
			// again.
			if(m_cContentsGuildMemberSlotList == null)	return;
			
			GameObject cObj = null;
			UIContentsGuildMemberSlot cSlot = null;
			
			for(int i=0; i<5; ++i)
			{
				cObj = NGUITools.AddChild(m_cWrapContent.gameObject, m_cContentsGuildMemberSlotList[0].gameObject);
				// Produces names Slot_01 to Slot_05, which the name sort in DefaultSetting keeps
				// in number order.
				cObj.name = string.Format("Slot_0{0}",i+1);
				
				cSlot = cObj.GetComponent<UIContentsGuildMemberSlot>();
				m_cContentsGuildMemberSlotList.Add(cSlot);
			}			
			m_bIsMakeDefaultSlots = true;
		}
	}
	
	private void DefaultSetting()
	{
		InitListData();
		m_cWrapContent.onInitializeItem = UpdateItem;
		m_cWrapContent.SortAlphabetically(false);
		m_cScrollView.ResetPosition();
	}
	
	
	public void SetContentsGuildMemberInfoList(List<ContentsGuildMemberUIInfo> _cContentsGuildMemberList)
	{
		Init();

		m_cContentsGuildMemberList = _cContentsGuildMemberList;
		
		// Rows run downward with negative indices. Four members give a minIndex of -3, covering
		// rows 0 to -3. An empty list gives 1.
		m_cWrapContent.minIndex = -(m_cContentsGuildMemberList.Count-1);

		DefaultSetting();
	}

	private void InitListData()
	{
		for(int i = 0; i < m_cContentsGuildMemberSlotList.Count; i++)
		{
			UpdateItem(m_cContentsGuildMemberSlotList[i].gameObject, i, RealIndex(m_cContentsGuildMemberSlotList[i].transform));
		}
		return;
	}
	
	/// <summary>
	/// Row index is y divided by item size, rounded. With itemSize 100, y = -200 gives -2, which
	/// UpdateItem turns into member index 2.
	/// </summary>
	private int RealIndex(Transform item)
	{
		return Mathf.RoundToInt(item.localPosition.y / m_cWrapContent.itemSize);
	}
	
	private void UpdateItem(GameObject _go, int _nWrapIndex, int _nRealIndex)
	{
		_nRealIndex = Mathf.Abs(_nRealIndex);
		if(_nRealIndex < m_cContentsGuildMemberList.Count)
		{
			_go.gameObject.SetActive(true);
			// The slot script is read from the list at the wrap index, not from _go, so the wrap
			// index must match the slot's position in the list.
			UIContentsGuildMemberSlot cGuildMemberSlotScr = m_cContentsGuildMemberSlotList[_nWrapIndex].GetComponent<UIContentsGuildMemberSlot>();
			
			cGuildMemberSlotScr.SetSlot(m_cContentsGuildMemberList[_nRealIndex]);
		}
		else
		{
			_go.gameObject.SetActive(false);
		}


	}

	/// <summary>
	/// Only hides the popup. The slots stay, and a later fill reuses them.
	/// </summary>
	private void OnOK()
	{
		this.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		Util.Del<UIContentsGuildMemberSlot>(ref m_cContentsGuildMemberSlotList);
		Util.Del<UIScrollView>(ref m_cScrollView);
		Util.Del<UIWrapContent>(ref m_cWrapContent);
		Util.Del<ContentsGuildMemberUIInfo>(ref m_cContentsGuildMemberList);
	}	
}
