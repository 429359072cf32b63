/*
 * Shows the arena reward list: the first open builds one ArenaRewardSlot per reward group from
 * ArenaRewardDataManager, and every open re-lays the table and resets its scroll position.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;

public class UIArenaRewardListPopup : UIPopupBase
{
	public UIScrollView			m_cUIScrollView;
	public UITable				m_cUITable;
	public GameObject			m_gObjBaseSlot;

	ArenaRewardSlot[]			m_slotList;

	/************************************************************
		Popup 관련
	************************************************************/
	public override void Awake()
	{
		base.Awake();		
	}

	public override void OpenPopup()
	{
		AudioSource btn_sound = sAudioManager.getInstance().EffectSoundPlay("SFX_UI_close",true);
		base.OpenPopup();

		// Slots are built only once, so later opens reuse them and reward data changed afterwards
		// is not redrawn.
		if( m_slotList == null )
			TableInit();

		m_cUITable.Reposition();
		
		m_cUIScrollView.ResetPosition();

	//구글애널리틱스 사용자화면파악
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Arena_CheckRewardAll_Popup");

		
	}
	
	public override void ClosePopup()
	{
		base.ClosePopup();
	}

	void	TableInit()
	{
		// Groups are keyed by int; only the first entry of each is shown, so an empty group would
		// throw on Data[0].
		Dictionary<int, List<ArenaRewardData>>		DataList = ManagerBase<ArenaRewardDataManager>.getInstance().getListItemsAll<int, ArenaRewardData>(0);
		m_slotList	= new ArenaRewardSlot[ DataList.Count ];

		int		nCount = 0;
		foreach(KeyValuePair<int, List<ArenaRewardData>> item in DataList)
		{
			List<ArenaRewardData>	Data = item.Value;
			// The array is sized to the group count, so this guard only stops the loop at that
			// count.
			if( nCount >= m_slotList.Length )
				break;

			GameObject			go				= NGUITools.AddChild( m_cUITable.gameObject, m_gObjBaseSlot );
			m_slotList[nCount]					= go.GetComponent<ArenaRewardSlot>();
			m_slotList[nCount].SetData( Data[0] );
			go.name				= nCount.ToString();
			go.SetActive( true );
			nCount++;
		}
		
		// Repositions after adding children so the table lays out the new slots.
		m_cUITable.Reposition();

		m_cUIScrollView.ResetPosition();
	}

	public override void		OnDestroy()
	{
		Util.Del(ref m_cUIScrollView);
		Util.Del(ref m_cUITable);
		Util.Del(ref m_gObjBaseSlot);
		// Releases references before the base cleanup.
		Util.Del(ref m_slotList);

		base.OnDestroy();
	}
}
