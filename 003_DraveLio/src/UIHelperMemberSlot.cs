/*
 * Fills one helper-member slot from a HelperMemberUIInfo and then keeps its cooldown display
 * running every frame. SetSlot picks the portrait, background and attribute icon from a costume or
 * equipment item when the avatar ID is positive, and from an inventory hero otherwise. For items,
 * it fills the skill icons in one of three ways, depending on whether the entry is an NPC, carries
 * an attribute string, or neither. It then starts or ends the eight-hour cooldown, applies the
 * selection state and writes the labels. Update shrinks the time bar until the window closes.
 * CoolTimeStart, CoolTimeEnd and Selected all toggle the same Select and UnSelect button objects,
 * so the order in which they run decides which button ends up visible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using App.StaticHolders;

public class UIHelperMemberSlot : MonoBehaviour
{
	/// <summary>
	/// Width of the time bar at a full cooldown. Update scales it by the fraction of the cooldown
	/// still left.
	/// </summary>
	private static int		 	TIMEBAR_MAX_WIDTH					= 88;

	// -------------------------------------------------------------------------------------------
	public UISprite				m_sprRepresentImg					= null;		// 캐릭터 이미지
	public UILabel				m_lblAccountLevel					= null;		// 대표 고용 레벨
	public UILabel				m_lblAccountNickName				= null;		// 대표 고용 닉네임
	public GameObject			m_gObjSelected						= null;		// 선택했나 안했나
	public UILabel				m_lblAccountPower					= null;		// 대표 고용 전투력

	public UILabel				m_lblRestTime						= null;		// 시간
	public GameObject			m_gObjTimer							= null;		// 시간 오브젝트
	public UISprite				m_sprTimeBar						= null;		// 시간 바
	public GameObject			m_gObjButtonSelect					= null;		// 버튼 Select
	public GameObject			m_gObjButtonUnSelect				= null;		// 버튼 UnSelect
	public UISprite[]			m_sprSkill							= null;		// 스킬 리스트
	public UISprite				m_sprItemBg							= null;		// 장비한 Item Box
	public UISprite				m_sprAttribute						= null;		// 속성

	/// <summary>
	/// The start of the cooldown window, which SetSlot converts from m_lRestTime. m_dtEndCoolTime
	/// is always set to eight hours after it.
	/// </summary>
	private DateTime			m_dtRegTime							= DateTime.Now;	// 고용 시간
	private DateTime			m_dtEndCoolTime						= DateTime.Now;	// 쿨타임 끝나는 시간
	private TimeSpan			m_tsCoolTime						= TimeSpan.Zero;	// 쿨타임 시간
	public TimeSpan				m_tsLeftTime						= TimeSpan.Zero;	// 남은 쿨타임
	/// <summary>
	/// True while Update should tick the timer. CoolTimeStart sets it and CoolTimeEnd clears it.
	/// </summary>
	public bool					m_bTCoolTime						= false;		// 쿨타임이 살아 있는가?

	[HideInInspector]
	public HelperMemberUIInfo	m_cHelperMemberUIInfo				= null;		// 이 슬롯의 데이터

	public void SetSlot(HelperMemberUIInfo _cHelperMemberUIInfo)
	{
		m_cHelperMemberUIInfo		= _cHelperMemberUIInfo;
		// The hero is looked up before the branch, but it is only used when the avatar ID is zero
		// or negative.
		InvenHeroInfo _cInvenHeroInfo = InvenHeroManager.getInstance().getValueWithKey(_cHelperMemberUIInfo.m_nRepresentChar);
		if(0 < _cHelperMemberUIInfo.m_nRepresentAvatar)
		{
			ItemBase _cBaseInfo			= null;
			// The costume table is tried first; if it has no row, the same UID is looked up as an
			// equipment item. With neither, the slot is left as it is, as for a missing hero below.
			CostumeDataInfo _cCostumeDataInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_cHelperMemberUIInfo.m_nRepresentAvatar);
			if( _cCostumeDataInfo != null){
				_cBaseInfo 				= ManagerBase<ItemManager>.getInstance ().getItem<ItemBase>(_cCostumeDataInfo.ITEM_UID);
			} else {
				_cBaseInfo 				= ManagerBase<ItemManager>.getInstance().getEquipmentInfo(_cHelperMemberUIInfo.m_nRepresentAvatar);
			}
			// An early return here, or for a missing hero below, skips the cooldown, selection and
			// label setup, so those parts of the slot keep their previous contents.
			if( _cBaseInfo == null )
				return;
			Common.Util.SetAtlasImg(ref m_sprRepresentImg, _cBaseInfo.getResPath( ObjectStats.IDX_RES_ICON_ATLAS ), _cBaseInfo.getResPath(ObjectStats.IDX_RES_ICON), false);

			List<ItemOptionInfo> _lItemOptionInfo = _cBaseInfo.getFixedOptionInfoList();

			// Costumes always get one fixed frame sprite. Other items get the frame for their
			// grade.
			if( _cBaseInfo.m_eBaseType == ITEMTYPE.eBASE.COSTUME )
				m_sprItemBg.spriteName = "BG_InvenItemEquipment_sang_S02";
			else
				m_sprItemBg.spriteName		= UI_Manager.Instance.GetGradeBoxSpriteName( _cBaseInfo.m_eGrade );

			m_sprAttribute.spriteName	= UI_Manager.Instance.GetAttributeImageName(_cBaseInfo.m_eAttr);
			// Skill source: NPC entries use their skill group ID. Players with an attribute string
			// take skill IDs and levels parsed from it. Anything else falls back to the item's own
			// skill group table.
			if( _cHelperMemberUIInfo.IsNPC() )
			{
				SetSkillByGroupID(_cHelperMemberUIInfo.m_nSkillGroupID, _cBaseInfo);
			}
			else if( _cHelperMemberUIInfo.m_strRepresentAttr != null )
			{
				SetSkillByAttribute(_cHelperMemberUIInfo.m_strRepresentAttr, (short)_cBaseInfo.m_nSkillMaxLevel);
			}
			else
			{
				SetSkillByTableInfo( _cBaseInfo );
			}
		}
		else
		{
			if(_cInvenHeroInfo == null)
				return;

			HeroInfo _cHeroInfo = _cInvenHeroInfo.getHeroInfo();
			Common.Util.SetAtlasImg(ref m_sprRepresentImg, _cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
			                        _cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON), false);

			m_sprAttribute.spriteName 		= UI_Manager.Instance.GetAttributeImageName( eELEMENTTYPE.Normal );
			m_sprItemBg.spriteName			= UI_Manager.Instance.GetGradeBoxSpriteName( COMMONTYPE.eGRADE.NORMAL);
			// Hero portraits show no skills, so every skill icon is hidden.
			for(int i = 0; i < m_sprSkill.Length; ++i)
			{
				UIHelperSkill _cUIHelperSkill = m_sprSkill[i].GetComponent<UIHelperSkill>();
				_cUIHelperSkill.gameObject.SetActive(false);
			}
		}

		// A rest time of zero means no cooldown, so the Select button can be shown right away.
		if( _cHelperMemberUIInfo.m_lRestTime == 0 )
		{
			CoolTimeEnd();
		}
		else
		{
			CoolTimeStart();
		}

		// Selected runs after the cooldown setup, so it has the final say on the Select and
		// UnSelect buttons. During a cooldown, the Select button still stays hidden, because
		// CoolTimeStart deactivated its parent.
		Selected( _cHelperMemberUIInfo.m_bSelected );
		m_lblAccountLevel.text 		= _cHelperMemberUIInfo.m_nAccLevel.ToString();
		m_lblAccountNickName.text 	= _cHelperMemberUIInfo.m_strNickName;
		m_lblAccountPower.text 		= string.Format( StringTable.Get(171241), _cHelperMemberUIInfo.m_nPower );

		// Example: if the converted time is 10:00, the window ends at 18:00. Update compares
		// against these fields, and they are set here before the next frame.
		m_dtRegTime					= Common.Util.GetDateTime(_cHelperMemberUIInfo.m_lRestTime);
		m_dtEndCoolTime				= m_dtRegTime.AddHours(8);
		m_tsCoolTime				= new TimeSpan(8, 0, 0);
	}

	/// <summary>
	/// Takes the skill IDs in level entry 1 of the given skill group, fetches their SkillInfo
	/// entries, and stamps each entry with the item's maximum skill level. The i-th dictionary
	/// entry fills icon slot i. Any slots past the skill count are left as they were, because this
	/// method does not hide them.
	/// </summary>
	private void SetSkillByGroupID(int _nGroupID, ItemBase cBaseInfo)
	{
		List<int> _lSkillUID = new List<int>();

		_lSkillUID.Clear();

		SkillManager _cSkillManager = ManagerBase<SkillManager>.getInstance();
		
		SkillGroupInfo _cSkillGroupInfo = _cSkillManager.getItem<SkillGroupInfo>((int)SkillManager.eSKILLTABLETYPE.GROUP, _nGroupID);		

		List<int> _lSkillData = _cSkillGroupInfo.getSkillGroup(1);
		if(_lSkillData != null)
		{
			for(int i = 0; i < _lSkillData.Count; ++i)
			{
				int nSkillID = _lSkillData[i];
				_lSkillUID.Add ( nSkillID );
			}
		}

		SkillManager _cSkillManager2 = ManagerBase<SkillManager>.getInstance();
		Dictionary<int, SkillInfo> _cSkillDictionary = _cSkillManager2.getItems(_lSkillUID);

		IEnumerator<KeyValuePair<int, SkillInfo> > _pAction = _cSkillDictionary.GetEnumerator();		
		List<SkillInfo> _lSlotDataList = new List<SkillInfo>();
		while(_pAction.MoveNext())
		{
			KeyValuePair<int, SkillInfo> _cSkillInfo = _pAction.Current;
			_cSkillInfo.Value.m_shMaxLevel = (short)cBaseInfo.m_nSkillMaxLevel;
			_lSlotDataList.Add(_cSkillInfo.Value);
		}

		for(int i = 0; i < _lSlotDataList.Count; ++i)
		{
			if(_lSlotDataList[i] != null)
			{
				Common.Util.SetAtlasImg( ref m_sprSkill[i], _lSlotDataList[i].getResPath ( SkillInfo.IDX_RES_ICON_ATLAS ),
				                                              _lSlotDataList[i].getResPath ( SkillInfo.IDX_RES_ICON_NAME ), false );

				UIHelperSkill _cUIHelperSkill = m_sprSkill[i].GetComponent<UIHelperSkill>();
				_cUIHelperSkill.SetSkillSlot(_lSlotDataList[i]);
				_cUIHelperSkill.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Reads an attribute string of the form "uid:level,uid:level". For example, "1001:3,1002:5"
	/// gives skill 1001 at level 3 and skill 1002 at level 5. It builds a clone of each active
	/// skill with that level, the description for that level and the given maximum level.
	/// </summary>
	private void SetSkillByAttribute(string _strAttribute, short _shMaxLevel)
	{
		List<SkillInfo> _lSlotDataList = new List<SkillInfo>();

		var _cSplitStrings = _strAttribute.Split(new char[]{ ',' });
		List<int> _lSkillUID = new List<int>();
		foreach (var _cSplitString in _cSplitStrings) 
		{
			var _cSplitString2 = _cSplitString.Split(new char[] { ':' });
			if( _cSplitString2 == null ) 
				continue;

			_lSkillUID.Add( int.Parse(_cSplitString2[0]) );
		}

		SkillInfo _cSkillInfo				= null;
		SkillManager _cSkillManager = ManagerBase<SkillManager>.getInstance();
		SkillManager _cTempManager		= _cSkillManager;
		Dictionary<int, SkillInfo>	_cSkillDictionary = _cTempManager.getItems(_lSkillUID);
		if( _cSkillDictionary != null ) 
		{
			// Logs an error when fewer skills were found than the string lists. Display still
			// continues with the ones that were found.
			if( _cSkillDictionary.Count != _cSplitStrings.Length )
			{
				string _strMessage = StringTable.Get(218932);
				Debug.LogError( _strMessage );
			}
		}

		foreach (var _cSplitString in _cSplitStrings) 
		{
			var _cSplitString2 = _cSplitString.Split(new char[] { ':' });
			if( _cSplitString2 == null ) 
				continue;

			// A UID from the string with no skill entry yields null and is skipped.
			_cSkillDictionary.TryGetValue( int.Parse(_cSplitString2[0]), out _cSkillInfo );
			if( _cSkillInfo == null ) 
				continue;

			if( !_cSkillInfo.isActiveSkill() )
				continue;

			// Level and description are written to a clone, so the SkillInfo held by the skill
			// manager is left unchanged.
			_cSkillInfo	= _cSkillInfo.Clone();
			if( _cSkillInfo == null ) 
				continue;

			_cSkillInfo.m_shLevel = short.Parse( _cSplitString2[1] );
			_cSkillInfo.m_strInGameSkillDesc = _cSkillInfo.GetSkillDescription( _cSkillInfo.m_shLevel );
			_cSkillInfo.m_shMaxLevel = _shMaxLevel;

			_lSlotDataList.Add( _cSkillInfo );
		}

		// Both icons are hidden first, so any entry skipped as missing or inactive leaves its slot
		// empty. Only the filled entries are shown again below.
		m_sprSkill[0].gameObject.SetActive(false);
		m_sprSkill[1].gameObject.SetActive(false);

		for(int i = 0; i < _lSlotDataList.Count; ++i)
		{
			if(_lSlotDataList[i] != null)
			{
				Common.Util.SetAtlasImg( ref m_sprSkill[i], _lSlotDataList[i].getResPath ( SkillInfo.IDX_RES_ICON_ATLAS ),
				                                              _lSlotDataList[i].getResPath ( SkillInfo.IDX_RES_ICON_NAME ), false );

				UIHelperSkill _cUIHelperSkill = m_sprSkill[i].GetComponent<UIHelperSkill>();
				_cUIHelperSkill.SetSkillSlot(_lSlotDataList[i]);
				_cUIHelperSkill.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Gathers skill group UIDs from the item's six group indices, 0 through 5, and skips zeros as
	/// empty. It then merges the level entry 1 skill IDs of every group, and shows them the same
	/// way SetSkillByGroupID does.
	/// </summary>
	private void SetSkillByTableInfo( ItemBase cBaseInfo )
	{
		List<int> lSkillGroup = new List<int>();

		for (int i = 0; i < 6; ++i )
		{
			int _nSkillGroup 				= cBaseInfo.getSkillGroupUID(i);
			if( _nSkillGroup != 0 )
			{
				lSkillGroup.Add ( _nSkillGroup );
			}
		}

		List<int> _lSkillUID = new List<int>();
		_lSkillUID.Clear();
		for (int _nIdx = 0; _nIdx < lSkillGroup.Count; ++_nIdx) 
		{
			SkillManager _cSkillManager = ManagerBase<SkillManager>.getInstance();

			SkillGroupInfo _cSkillGroupInfo= _cSkillManager.getItem<SkillGroupInfo> ( (int)SkillManager.eSKILLTABLETYPE.GROUP, lSkillGroup[_nIdx]);

			List<int> _lSkillData = _cSkillGroupInfo.getSkillGroup(1);
			if(_lSkillData != null)
			{
				for(int i = 0; i < _lSkillData.Count; ++i)
				{
					int nSkillID = _lSkillData[i];
					_lSkillUID.Add ( nSkillID );
				}
			}
		}

		SkillManager _cSkillManager2 = ManagerBase<SkillManager>.getInstance();
		Dictionary<int, SkillInfo> _cSkillDictionary = _cSkillManager2.getItems(_lSkillUID);

		IEnumerator<KeyValuePair<int, SkillInfo> > _pAction = _cSkillDictionary.GetEnumerator();			
		List<SkillInfo> _lSlotDataList = new List<SkillInfo>();
		while(_pAction.MoveNext())
		{
			KeyValuePair<int, SkillInfo> _cSkillInfo = _pAction.Current;
			_cSkillInfo.Value.m_shMaxLevel = (short)cBaseInfo.m_nSkillMaxLevel;
			_lSlotDataList.Add(_cSkillInfo.Value);
		}

		for(int i = 0; i < _lSlotDataList.Count; ++i)
		{
			if( _lSlotDataList[i] != null)
			{
				Common.Util.SetAtlasImg( ref m_sprSkill[i], _lSlotDataList[i].getResPath ( SkillInfo.IDX_RES_ICON_ATLAS ),
				                                              _lSlotDataList[i].getResPath ( SkillInfo.IDX_RES_ICON_NAME ), false );

				UIHelperSkill _cUIHelperSkill = m_sprSkill[i].GetComponent<UIHelperSkill>();
				_cUIHelperSkill.SetSkillSlot(_lSlotDataList[i]);
				_cUIHelperSkill.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Each frame while cooling down, the remaining time is the window end minus the server time.
	/// Example: with 4 of 8 hours left, the rate is 0.5 and the bar width is 44. Once the current
	/// time is outside the window, the cooldown ends.
	/// </summary>
	void Update()
	{
		if( m_bTCoolTime )
		{
			if( Common.Util.IsBeetweenDateTime_Now( m_dtRegTime, m_dtEndCoolTime) )
			{
				m_tsLeftTime			= m_dtEndCoolTime -  DontDestroyInstance.Instance.ServerTime;
				m_lblRestTime.text		= UI_Manager.Instance.GetLeftTime(UI_Manager.eTimerFmtType.TFT_HOUR_MINUTE_SECOND, (float)( m_tsLeftTime.TotalSeconds ) );

				double dRate			= m_tsLeftTime.TotalSeconds / m_tsCoolTime.TotalSeconds;
				m_sprTimeBar.width		= (int)(TIMEBAR_MAX_WIDTH * dRate );
			}
			else 
			{
				CoolTimeEnd();
			}
		}
	}

	// 고용 슬롯 - 단순 대표 캐릭터 버튼을 위한 데이터 셋팅
	public void SetSimpleData(HelperMemberUIInfo _cHelperMemberUIInfo)
	{
		InvenHeroInfo _cInvenHeroInfo = InvenHeroManager.getInstance().getValueWithKey(_cHelperMemberUIInfo.m_nRepresentChar);
		if(0 < _cHelperMemberUIInfo.m_nRepresentAvatar)
		{
			
			ItemBase _cBaseInfo			= null;
			CostumeDataInfo _cCostumeDataInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_cHelperMemberUIInfo.m_nRepresentAvatar);
			if(_cCostumeDataInfo != null)
			{
				_cBaseInfo					= ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cCostumeDataInfo.ITEM_UID);
			}
			else
			{
				_cBaseInfo					= ManagerBase<ItemManager>.getInstance().getEquipmentInfo(_cHelperMemberUIInfo.m_nRepresentAvatar);
			}
			if( _cBaseInfo == null )
				return;

			Common.Util.SetAtlasImg(ref m_sprRepresentImg, _cBaseInfo.getResPath( ObjectStats.IDX_RES_ICON_ATLAS ), _cBaseInfo.getResPath(ObjectStats.IDX_RES_ICON), false);

			if( _cBaseInfo.m_eBaseType == ITEMTYPE.eBASE.COSTUME )
				m_sprItemBg.spriteName = "BG_InvenItemEquipment_sang_S02";
			else
				m_sprItemBg.spriteName		= UI_Manager.Instance.GetGradeBoxSpriteName( _cBaseInfo.m_eGrade );
			m_sprAttribute.spriteName	= UI_Manager.Instance.GetAttributeImageName(_cBaseInfo.m_eAttr);
			
		}
		else
		{
			if(_cInvenHeroInfo == null)
				return;

			HeroInfo _cHeroInfo = _cInvenHeroInfo.getHeroInfo();
			Common.Util.SetAtlasImg(ref m_sprRepresentImg, _cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS),
			                        _cHeroInfo.getResPath(ObjectStats.IDX_RES_ICON), false);

			m_sprAttribute.spriteName 		= UI_Manager.Instance.GetAttributeImageName( eELEMENTTYPE.Normal );
			m_sprItemBg.spriteName			= UI_Manager.Instance.GetGradeBoxSpriteName( COMMONTYPE.eGRADE.NORMAL);
		}

		m_lblAccountLevel.text 		= _cHelperMemberUIInfo.m_nAccLevel.ToString();
	}

	void CoolTimeEnd()
	{
		m_bTCoolTime			= false;
		m_gObjTimer.SetActive(false);

		// If UnSelect is already showing, the slot is selected, so the Select button stays hidden.
		if(m_gObjButtonUnSelect.activeSelf)
		{
			return;
		}
		else
		{
			m_gObjButtonSelect.SetActive(true);
			// The parent has to be reactivated too, because CoolTimeStart hid it.
			m_gObjButtonSelect.transform.parent.gameObject.SetActive(true);
		}
	}

	void CoolTimeStart()
	{
		// Hides the Select button and its parent, so the slot cannot be picked until CoolTimeEnd
		// runs.
		m_bTCoolTime			= true;
		m_gObjTimer.SetActive(true);
		m_gObjButtonSelect.SetActive(false);
		m_gObjButtonSelect.transform.parent.gameObject.SetActive(false);
	}

	public bool IsSelected()
	{
		
		// Selection is read back from the marker object, so this returns whatever the last
		// Selected call set.
		return m_gObjSelected.activeSelf;
	}

	public void Selected(bool bActive)
	{
		m_gObjSelected.SetActive(bActive);
		// Both branches do the same thing: Select shows only when unselected, and UnSelect shows
		// only when selected.
		if( bActive )
		{
			m_gObjButtonSelect.SetActive(!bActive);
			m_gObjButtonUnSelect.SetActive(bActive);
		}
		else
		{
			m_gObjButtonSelect.SetActive(!bActive);
			m_gObjButtonUnSelect.SetActive(bActive);
		}
	}

	public string GetNickName()
	{
		// Returns the label text, which is the nickname last written by SetSlot.
		return m_lblAccountNickName.text;
	}

	

	void OnDestroy()
	{
		// Only the portrait and three of the labels are passed to Common.Util.Del. The other
		// references are not released here.
		Common.Util.Del<UISprite>(ref m_sprRepresentImg);
		Common.Util.Del<UILabel>(ref m_lblAccountLevel);
		Common.Util.Del<UILabel>(ref m_lblAccountNickName);
		Common.Util.Del<UILabel>(ref m_lblAccountPower);
	}
}
