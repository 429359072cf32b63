/*
 * Infinity tower screen. It builds the floor list from the tower manager's stage table, padded
 * with two bottom and three top placeholder floors, and shows it in a scroll clipped between the
 * top and bottom markers. It selects the player's current stage and plays a repeating thunder
 * sound while open. Awake sizes the slot pool and builds the list. Start clips the panel, clones
 * the slots and sets the index range. Open binds the slots a frame later and scrolls to the
 * current stage. The guild member popup is loaded the first time it is asked for.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class UIInfinityTower : UIBaseInstance 
{
	public Transform m_trTop;
	public Transform m_trBottom;
	/// <summary>
	/// Top and bottom padding counts. Bottom placeholders come first in the list, and
	/// SetTargetFloorView subtracts both counts to get the number of real floors.
	/// </summary>
	public static readonly int m_nTopSpaceFloor = 3;
	public static readonly int m_nBottomSpaceFloor = 2;
	public List<UIFloorSlot>					m_cFloorSlotList;
	private bool								m_bIsMakeDefaultSlots = false;
	public UIScrollView							m_cScrollView;
	public UIWrapContent						m_cWrapContent;
	private List<InfinityTowerFloorInfo>		m_cFloorInfoList;
	private InfinityTowerStageInfo				m_SelectedFloorStageInfo = null;
	public UIFloorDetailInfo					m_cFloorDetailInfo;
	[HideInInspector] public UIContentsGuildMemberInfoPop m_cGuildMemberInfoPop = null;
	public UIContentsGuildMemberInfo			m_cOriContentsGuildMemberInfo;
	private int m_nSlotCount = -1;	
	private void AttachContentsGuildMemberInfoPop()
	{
		// An already loaded popup is reused. A newly loaded one starts hidden until
		// ShowGuildMemberList opens it.
		if (!ReferenceEquals(m_cGuildMemberInfoPop, null))
			return;

		GameObject tmpObj = Util.LoadGameObjectWithScript<UIContentsGuildMemberInfoPop>(AssetBundleManager.eASSETBUNDLE_KEY.E_AB_UI_CONTENTS, out m_cGuildMemberInfoPop, gameObject, "UIContentsGuildMemberInfoPop", "UNREADABLE_STRING", true);
		m_cGuildMemberInfoPop.gameObject.SetActive(false);
	}
		
	public override void Awake()
	{
		m_eUI_InstanceType = eUI_InstanceType.EUI_INFINITY_TOWER;
		base.Awake();
		
		// Marker distance divided by 2.4 item heights, truncated and doubled. A distance of 960
		// with itemSize 100 gives 960/240 = 4, so 8 extra slots.
		m_nSlotCount =(int)( Mathf.Abs(m_trTop.localPosition.y-m_trBottom.localPosition.y)/(m_cWrapContent.itemSize*2.4f));
		m_nSlotCount*=2;//스크롤 한계치계산.
		
		// Built in Awake so that Start can read the floor count, and so a stage is already
		// selected before UpdateItem reads its UID.
		RefreshFloorInfoList();
	}
	
	public override void Start()
	{
		base.Start();
		// Keeps the clip centre and width, and sets the clip height to the distance between the
		// two markers.
		m_cScrollView.panel.baseClipRegion = new Vector4( m_cScrollView.panel.baseClipRegion.x, m_cScrollView.panel.baseClipRegion.y, m_cScrollView.panel.baseClipRegion.z, Mathf.Abs(m_trTop.localPosition.y-m_trBottom.localPosition.y) );
		Init();
		// Floor rows use indices 0 up to count-1; RealIndex takes the absolute value, so the sign
		// of the y position does not matter.
		m_cWrapContent.maxIndex = m_cFloorInfoList.Count-1;
		m_cWrapContent.minIndex = 0;
	}
	
	public override void Open()
	{
		base.Open ();
				StartCoroutine(SetCurrentViewFloor());
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Infinity Tower");
		// Started by name. Close stops it through StopAllCoroutines.
		StartCoroutine("RepeatThunderSoune");
	}

	IEnumerator RepeatThunderSoune()
	{
		yield return null;

		while (true) {
			// Plays the clip, then waits for its length before playing again. It ends only when
			// playback returns no source or the coroutine is stopped.
			AudioSource tmpAS = sAudioManager.getInstance ().EffectSoundPlay ("Lightning_01", true);
			if (tmpAS == null)
				break;
			else
				yield return new WaitForSeconds (tmpAS.clip.length);
		}

		yield break;

	}

	public override void Close ()
	{
		base.Close ();
		StopAllCoroutines ();
	}

	public override void OpenPreUI()
	{
		UI_Manager.Instance.SerPrev();
	}

	/// <summary>
	/// Slots are cloned once, but SettingBackground runs on every Init call, and each run adds a
	/// new background instance.
	/// </summary>
	private void Init()
	{
		if(!m_bIsMakeDefaultSlots)
		{
			if(m_cFloorSlotList == null)	return;
			
			GameObject cObj = null;
			UIFloorSlot cSlot = null;
			
			for(int i=0; i<m_nSlotCount; ++i)
			{
				cObj = NGUITools.AddChild(m_cWrapContent.gameObject, m_cFloorSlotList[0].gameObject);
				// D2 pads to two digits, so a name sort keeps number order: Slot_02 comes before
				// Slot_10.
				cObj.name = string.Format("Slot_{0:D2}",i+1);
				
				cSlot = cObj.GetComponent<UIFloorSlot>();
				m_cFloorSlotList.Add(cSlot);
			}			
			m_bIsMakeDefaultSlots = true;
		}
		SettingBackground();
	}
	
	private void SettingBackground()
	{
		GameObject back = Util.getObject<GameObject> (AssetBundleManager.eASSETBUNDLE_KEY.E_AB_GRAPHIC_BackGround_001, "Back_001");
		back = UnityEngine.Object.Instantiate (back) as GameObject;
		back.transform.parent = transform;
		Util.setLayerRecursively(back, LayerMask.NameToLayer("NGUI"), true);
	}

	private void RefreshFloorInfoList()
	{
		if(m_cFloorInfoList==null)		m_cFloorInfoList = new List<InfinityTowerFloorInfo>();
		
		m_cFloorInfoList.Clear ();

		InfinityTowerFloorInfo tmpFloor = null;

		Dictionary<int,InfinityTowerStageInfo>dic=ManagerBase<InfinityTowerManager>.getInstance().getItemsAll<int,InfinityTowerStageInfo>(0);

		if(null==dic)return;

		// The player's stage is clamped to the stage count, so stage 57 with 50 stages selects
		// stage 50. Nothing is selected if that key is absent.
		int tmpIdx = Mathf.Min (ManagerBase<InfinityTowerManager>.getInstance ().m_cInfinityData.stage, dic.Count);
		if (dic.ContainsKey (tmpIdx))
			SelectFloorSlot (dic [tmpIdx]);

		// Order is two bottom placeholders (temporary indices 0 and 1), then the stages in
		// dictionary order, then three top placeholders. With 50 stages the list holds 55 entries,
		// and the tops get 50, 51 and 52.
		for(int i=0;i < m_nBottomSpaceFloor ;i++)
		{
			tmpFloor = new InfinityTowerFloorInfo();
			tmpFloor.m_eFloorState = InfinityTowerFloorInfo.eFloorState.eBottomDM;
			tmpFloor.m_nTmpIdx = i;
			m_cFloorInfoList.Add(tmpFloor);
		}
		foreach(var var in dic)
		{
			tmpFloor = new InfinityTowerFloorInfo();

			tmpFloor.SetInfinityTowerStageInfo(var.Value);
			m_cFloorInfoList.Add(tmpFloor);
		}
		for(int i=0;i < m_nTopSpaceFloor ;i++)
		{
			tmpFloor = new InfinityTowerFloorInfo();
			tmpFloor.m_eFloorState = InfinityTowerFloorInfo.eFloorState.eTopDM;
			tmpFloor.m_nTmpIdx =dic.Count+i;
			m_cFloorInfoList.Add(tmpFloor);
		}
		return;
	}
	
	private IEnumerator SetCurrentViewFloor()
	{
		// Waits one frame, then binds and sorts the slots, resets the scroll, scrolls to the
		// current stage and selects it again.
		yield return null;

		InitListData();
		m_cWrapContent.onInitializeItem = UpdateItem;
		m_cWrapContent.SortAlphabetically(true);
		
		m_cScrollView.ResetPosition();
		SetTargetFloorView (ManagerBase<InfinityTowerManager>.getInstance ().m_cInfinityData.stage);


		Dictionary<int,InfinityTowerStageInfo>dic=ManagerBase<InfinityTowerManager>.getInstance().getItemsAll<int,InfinityTowerStageInfo>(0);

		if(null==dic)yield break;

		int tmpIdx = Mathf.Min (ManagerBase<InfinityTowerManager>.getInstance ().m_cInfinityData.stage, dic.Count);
		if (dic.ContainsKey (tmpIdx))
			SelectFloorSlot (dic [tmpIdx]);

	}

	private void SetTargetFloorView(int _nFloorNum)
	{
		// The floor is clamped to the number of real stages: a 55-entry list gives at most 50.
		// Floor 1 or lower only resets the scroll. Floor 4 with itemSize 100 moves three times by
		// -240, which is -720 in total.
		int nFloor = Mathf.Min(_nFloorNum, m_cFloorInfoList.Count - m_nTopSpaceFloor - m_nBottomSpaceFloor);
		int nThresholdFloor = nFloor - 1;

		if(nThresholdFloor < 1)
		{
			m_cScrollView.ResetPosition();
		}
		else
		{
			float moveRel = -(m_cWrapContent.itemSize*2.4f);
			
			for(int i=0 ; i < nThresholdFloor ;++i)
			{
				m_cScrollView.MoveRelative(new Vector3(0f,moveRel,0f));
			}
		}	
		
		for(int i=0;i<m_cFloorSlotList.Count;++i)
		{
			// Placeholder floors have no stage info and are skipped. Only slots whose stage UID
			// equals the clamped floor are selected.
			if(m_cFloorSlotList[i].m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo == null)
				continue;
				
			if(m_cFloorSlotList[i].m_cInfinityTowerFloorInfo.m_cInfinityTowerStageInfo.m_nUID == nFloor)
			{
				m_cFloorSlotList[i].SelectSlot();
			}
		}
		return;

	}
	
	private void InitListData()
	{
		for(int i = 0; i < m_cFloorSlotList.Count; i++)
		{
			UpdateItem(m_cFloorSlotList[i].gameObject, i, RealIndex(m_cFloorSlotList[i].transform));
		}
		return;
	}

	private int RealIndex(Transform item)
	{
		return Mathf.RoundToInt(item.localPosition.y / m_cWrapContent.itemSize);
	}

	private void UpdateItem(GameObject _go, int _nWrapIndex, int _nRealIndex)
	{
		_nRealIndex = Mathf.Abs(_nRealIndex);
		if(_nRealIndex < m_cFloorInfoList.Count)
		{
			_go.gameObject.SetActive(true);
			UIFloorSlot cFloorSlotScr = _go.GetComponent<UIFloorSlot>();
			
			// Passes the selected stage UID so the slot can compare it with its own floor. A stage
			// must therefore be selected before slots bind.
			cFloorSlotScr.SetSlot(m_cFloorInfoList[_nRealIndex],m_SelectedFloorStageInfo.m_nUID);
		}
		else
		{
			_go.gameObject.SetActive(false);
		}
	}
	
	public void SelectFloorSlot(InfinityTowerStageInfo _cInfinityTowerStageInfo)
	{
		// A null stage is ignored, which keeps the previous selection and detail panel.
		if(_cInfinityTowerStageInfo == null) return;

		m_SelectedFloorStageInfo = _cInfinityTowerStageInfo;
        m_cFloorDetailInfo.SetInfo(m_SelectedFloorStageInfo);
	}

	public void ShowGuildMemberList(List<ContentsGuildMemberUIInfo> _cGuildMemberList)
	{
		AttachContentsGuildMemberInfoPop();

		// The popup is activated before it is filled.
		m_cGuildMemberInfoPop.gameObject.SetActive(true);
		m_cGuildMemberInfoPop.SetContentsGuildMemberInfoList(_cGuildMemberList);
	}
	
	private void OnJoin(GameObject _gObjsender)
	{
		// Stores the current stage globally for the team screen. If there is none, the team screen
		// does not open.
		GlobalVariables.g_cInfinityTowerStageInfo = ManagerBase<InfinityTowerManager>.getInstance().getCurrentStageInfo();
		if(GlobalVariables.g_cInfinityTowerStageInfo == null) return;

		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE, false);

		return;
	}
	
	private void Cancel(params object[] _arglist)
	{
		UI_Manager.Instance.CloseView(eUI_InstanceType.EUI_POPUP_COMMON);
	}
	
	public override void OnDestroy()
	{
		Util.Del<UIFloorSlot>(ref m_cFloorSlotList);
		Util.Del<InfinityTowerFloorInfo>(ref m_cFloorInfoList);
		Util.Del<UIScrollView>(ref m_cScrollView);
		Util.Del<UIWrapContent>(ref m_cWrapContent);
	}	
}
