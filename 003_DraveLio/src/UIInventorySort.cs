/*
 * Drop-down sort menu for the hero-management inventory. Showing it activates the object, rewinds
 * the open/close tween and makes each button clickable unless it matches the bag's current sort
 * type. Choosing a button closes the menu, stores that button's index as the item list's sort type
 * and refreshes the list, and recompares battle power when no content type is open. Closing plays
 * the tween backward, and EndClose deactivates the object only if no show happened in between.
 */
using UnityEngine;
using Common;

public class UIInventorySort :	MonoBehaviour
{
	#region INSPECTOR_VARIABLE
	public UITweener m_twOnOff;
	public UIOneButtonInstance[] m_arrOneBtnInstList;
	#endregion //INSPECTOR_VARIABLE

	#region MEMBER_VARIABLE
	private	bool m_bIsShow;
	#endregion //MEMBER_VARIABLE

	/// <summary>
	/// Values run from 1 to 6 in order, and button indexes are compared to these values and cast to
	/// them, so each m_nBtnIndex must match one of them.
	/// </summary>
	public enum eSortType :int
	{
		SORT_GAIN_AREA = 1,
		SORT_GRADE,
		SORT_BATTLE_POWER,
		SORT_ENCHANT,
		SORT_PARTS,
		SORT_ATTRIBUTE, //영혼석 속성순
	};

	#region MONOBEHAVIOUR_METHOD
	void Awake()
	{
		Init();
		for( int i = 0 ; i < m_arrOneBtnInstList.Length ; ++i )
		{
			m_arrOneBtnInstList[i].m_bSkipEventActive = true;
		}
	}
	#endregion //MONOBEHAVIOUR_METHOD
	
	public	void	Init()
	{
		m_twOnOff.ResetToBeginning();
		m_twOnOff.enabled = false;
	}
	
	public void ShowSortList( bool _bShow = true )
	{
		if( _bShow == true )
		{
			// If the menu is already open, the method returns early so the tween is not rewound
			// and replayed.
			if( gameObject.activeSelf == true )
				return;

			gameObject.SetActive( true );

			Init();
			
			UIHeroManage heroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );

			if( heroManage != null )
			{
				// A button is enabled only when its index differs from the current sort. For
				// example, with SORT_GRADE (2) active, the button with index 2 is disabled.
				for( int i = 0 ; i < m_arrOneBtnInstList.Length ; ++i )
					m_arrOneBtnInstList[i].EventActive = (int)heroManage.m_cInventoryBag.m_cItemList.m_eSortType != m_arrOneBtnInstList[i].m_nBtnIndex || false;
			}	
		}
		
		// This is recorded before the tween plays so EndClose can tell a finished close from one
		// that a reopen interrupted.
		m_bIsShow = _bShow;
		
		m_twOnOff.Play( _bShow );
	}

	public	void	EndClose()
	{
		// A reopen sets m_bIsShow back to true, so a close that finishes late leaves the menu
		// active.
		if( m_bIsShow == true )
			return;
		
		gameObject.SetActive( false );
	}
	
	private	void	OnSort( GameObject _gObjsender )
	{
		ShowSortList( false );

		UIOneButtonInstance oneBtnInstance = _gObjsender.GetComponent<UIOneButtonInstance>();
		if( oneBtnInstance == null )
			return;
		
		UIHeroManage heroManage = UI_Manager.Instance.GetUI_Script<UIHeroManage>( eUI_InstanceType.EUI_HERO_MANAGE );
		if( heroManage == null )
			return;
		
		//같은 것 종류를 누르는 경우 패스~
		if( (int)heroManage.m_cInventoryBag.m_cItemList.m_eSortType == oneBtnInstance.m_nBtnIndex )
			return;
		
		heroManage.m_cInventoryBag.m_cItemList.m_eSortType = (eSortType)oneBtnInstance.m_nBtnIndex;
		heroManage.m_cInventoryBag.m_cItemList.Refresh();
		// Battle power is recompared against the selected character only in the EHMTS_NONE content
		// state.
		if( heroManage.m_eHeroMangeContentsType == UIHeroManage.eHeroMangeContentsType.EHMTS_NONE )
			heroManage.m_cInventoryBag.m_cItemList.CompareBattlePow( heroManage.m_cCharTabList.GetSelectCharUID() );
	}

	#region UIEVENT_METHOD
	/// <summary>
	/// Clicking the menu object itself closes it without changing the sort.
	/// </summary>
	void OnClick()
	{
		ShowSortList( false );
	}
	#endregion //UIEVENT_METHOD

	#region OBJECT_DESTROY
	
	public void OnDestroy()
	{
		Common.Util.Del( ref m_twOnOff );
	}
	#endregion //OBJECT_DESTROY
}
