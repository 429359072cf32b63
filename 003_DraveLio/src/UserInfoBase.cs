/*
 * Keeps the client's copy of one account's progress: the account detail, attendance data and
 * reward flags, per-mode join counters, the stage and arena formations, and the list of stages
 * tried. The formation methods edit a fixed-length int array of hero UIDs in place, where 0 marks
 * an empty slot. Each edit then repacks the array by each hero's formation order, and stage edits
 * may also reset the skill combo. The stage queries scan m_TryStageList by chapter, stage and
 * difficulty; in normal game mode several of them also use the result of the stage loaded in game.
 * UpdateStageInfo merges a result into that list and then calls SetStageState, which re-sorts the
 * list and derives the open chapter, last played chapter, last cleared stage and world map types,
 * writing some of these into GlobalVariables.
 */
using System;
using System.Collections.Generic;
using App.StaticHolders;
using Common;
using TORRALOR;
using UnityEngine;

/// <summary>
/// The constructor runs Init, so the stage formation object and the three lists are never null
/// after construction; m_cAccountInfo and the attendance fields are not created here and stay null
/// until something assigns them.
/// </summary>
public class UserInfoBase
{
	//################################		 UserInfo  Field	  #####################################//
	
	public MyArenaInfo m_cArenaInfo = new MyArenaInfo();			//< 내 아레나 정보.
	/// <summary>
	/// Dereferenced without a null check by SetRepresentCharacter, both save methods, IsEnoughCost
	/// and every arena formation path, so it must be assigned before any of these run.
	/// </summary>
	public AccountDetail m_cAccountInfo;							//< 계정 정보.
	
	public Attendance m_cAttendance;												//< 출첵 정보.
	public Attendance m_cReturnAttendance;											//< 리턴출첵 정보.
	/// <summary>
	/// One entry per event group: GetEventAttendanceByGroup returns the first entry with a matching
	/// group, and the EVENT reward check looks at all of them.
	/// </summary>
	public List< Attendance > m_cEventAttendanceList;								//< 이벤트 출첵정보.
	/// <summary>
	/// For both the COMMON and PACKAGE types, GetAttendanceTableList filters this list with the
	/// same month-parity group and 28-day rules.
	/// </summary>
	public List< AttendanceTable > m_AttendanceTableList;							//< 출첵 리스트.	
	public List< AttendanceTable > m_ReturnAttendanceTableList;						//< 리턴 출첵 리스트.
	/// <summary>
	/// Returned for the RETURN type when the return attendance's type equals COMMON; otherwise the
	/// return list is used.
	/// </summary>
	public List< AttendanceTable > m_NewAttendanceTableList;							//< new 출첵 리스트.
	public List< AttendanceTable > m_EventAttendanceTableList;						//< 이벤트 출첵 리스트.
	public List< FixedCharge > m_PackageFixedOrder;									//< 정액결제중인지...
	/// <summary>
	/// Returned as-is for the PACKAGE type in IsRewardAttendanceByType.
	/// </summary>
	public bool m_bPackageAttendance;												//< 정액제 출첵정보 true 면 받음.
	public OrdealShip m_cOrdealShip = null;
	/// <summary>
	/// Recomputed by SetStageState and used together with m_nClearStageID as the entry limit in
	/// IsPossibleJoinStage.
	/// </summary>
	public int m_nOpenChapterID = 1;												//< 현재 오픈되어있는 챕터 ID 값.
	public ChapterInfo.eWorldMapType m_eOpenWorldMapType = ChapterInfo.eWorldMapType.RAGNAHEIM;	//< 현재 진행중인 스테이지의 월드맵 타입.
	public int m_nCachedGuildSeq;
	public string m_strGuildName = string.Empty;

	/// <summary>
	/// Each join counter is created by its property setter on first write; until then the getter
	/// reports 0.
	/// </summary>
	TorraLorShort m_svWeekRaidJoinCount;

	TorraLorShort m_svFreeMatchArenaJoinCount;

	TorraLorShort m_svRankMatchArenaJoinCount;

	TorraLorShort m_svWorldBossJoinCount;

	TorraLorShort m_svDefenceModeJoinCount;

	/// <summary>
	/// SaveStageFormation sends entries 0 to 3 of lFormations, so that array needs at least four
	/// slots; a 0 entry is an empty slot.
	/// </summary>
	public AccountFormation		m_cStageFormation;
	
	public List< long >			m_Identified_Inven_List;
	public List< long >			m_Identified_Jewel_List;
	public bool					m_bFistRecvItemList =true;
	
	/// <summary>
	/// SetStageState sets this to the highest chapter among cleared entries, or 0 when nothing is
	/// cleared.
	/// </summary>
	public int					m_nLastPlayChapterID = 0;		//< 마지막으로 플레이 했던 챕터 ID
	/// <summary>
	/// SetStageState sets this to the highest cleared stage number within m_nLastPlayChapterID, or
	/// -1 when there is none; IsPossibleJoinStage clamps it to 0.
	/// </summary>
	public int					m_nClearStageID = 0;			//< 마지막으로 클리어한 스테이지 ID
	
	/// <summary>
	/// Each entry is identified by chapter, stage and difficulty. Status above 0 means cleared, and
	/// rank is read as the star count. SetStageState keeps the list sorted by the table sort id.
	/// </summary>
	public List< Stage >		m_TryStageList;

	public OrdealStage			m_cCurrentOrdealStage;				//< 인 게임 돌입시 들어갈 내용.

	public string				m_strCurrentDate;
	public bool					m_bShowAttendance = false;
	public DateTime				m_dRefreshAttendanceTime;		//< 출석완료 버튼 누른 시간.
	bool						m_bIsTodayAttendance;
	//################################		 UserInfo Property	  #####################################//

	public short WeekRaidJoinCount
	{
		// Reading a counter that was never set returns 0 and does not allocate it.
		get
		{
			if( m_svWeekRaidJoinCount == null )
				return 0;
			return m_svWeekRaidJoinCount.get();
		}
		set
		{
			// The holder is created on the first write, so the getter's null branch only applies
			// before any value is set.
			if( m_svWeekRaidJoinCount == null )
				m_svWeekRaidJoinCount = new TorraLorShort();

			m_svWeekRaidJoinCount.set( value );
		}
	}

	public short ArenaFreeJoinCount
	{
		get
		{
			if( m_svFreeMatchArenaJoinCount == null )
				return 0;
			return m_svFreeMatchArenaJoinCount.get();
		}
		set
		{
			if( m_svFreeMatchArenaJoinCount == null )
				m_svFreeMatchArenaJoinCount = new TorraLorShort();

			m_svFreeMatchArenaJoinCount.set( value );
		}
	}

	public short ArenaRankJoinCount
	{
		get
		{
			if( m_svRankMatchArenaJoinCount == null )
				return 0;
			return m_svRankMatchArenaJoinCount.get();
		}
		set
		{
			if( m_svRankMatchArenaJoinCount == null )
				m_svRankMatchArenaJoinCount = new TorraLorShort();

			m_svRankMatchArenaJoinCount.set( value );
		}
	}

	public short WorldBossJoinCount
	{
		get
		{
			if( m_svWorldBossJoinCount == null )
				return 0;
			return m_svWorldBossJoinCount.get();
		}
		set
		{
			if( m_svWorldBossJoinCount == null )
				m_svWorldBossJoinCount = new TorraLorShort();

			m_svWorldBossJoinCount.set( value );
		}
	}

	public short DefenceModeJoinCount
	{
		get
		{
			if( m_svDefenceModeJoinCount == null )
				return 0;
			return m_svDefenceModeJoinCount.get();
		}
		set
		{
			if( m_svDefenceModeJoinCount == null )
				m_svDefenceModeJoinCount = new TorraLorShort();

			m_svDefenceModeJoinCount.set( value );
		}
	}

    public bool IsTodayAttendance
    {
        get { return m_bIsTodayAttendance; }
        set { m_bIsTodayAttendance = value; }
    }



	//################################		 UserInfoBase Functions	  #####################################//


	/// <summary>
	/// 생성자.
	/// </summary>
	public UserInfoBase()
	{
		// Init creates the formation and the lists, so no member that relies on them needs its own
		// null check after construction.
		Init();
	}

	/// <summary>
	/// 소멸자.
	/// </summary>
	~UserInfoBase()
	{
		// This is a finalizer, called by the garbage collector and not by game code, so nothing
		// can depend on when these references are cleared.
		m_svWeekRaidJoinCount = null;

		m_svFreeMatchArenaJoinCount = null;

		m_svRankMatchArenaJoinCount = null;

		m_cOrdealShip = null;
	}
	
	/// <summary>
	/// 초기화.
	/// </summary>
	public void Init()
	{
		// The existing formation object is reset through its own Init instead of being replaced,
		// so any outside reference to it still points at the live formation; an object is created
		// only on the first call.
		if( m_cStageFormation == null )
			m_cStageFormation = new AccountFormation();
		else
			m_cStageFormation.Init();
		
		m_strCurrentDate = string.Empty;
		m_strGuildName = string.Empty;

		// The lists are cleared in place for the same reason; they are created only when still
		// null.
		if( m_TryStageList == null )
			m_TryStageList = new List<Stage>();
		else
			m_TryStageList.Clear();
		if( m_Identified_Inven_List == null )
			m_Identified_Inven_List = new List<long>();
		else
			m_Identified_Inven_List.Clear();
		if( m_Identified_Jewel_List == null )
			m_Identified_Jewel_List = new List<long>();
		else
			m_Identified_Jewel_List.Clear();

		m_cOrdealShip = null;
	}

	public void SetRepresentCharacter(params object[] _arglist)
	{
		// This method also serves as its own success callback. When no representative is set, it
		// assigns 1, registers itself for the reply and sends the packet. When the reply calls it
		// back, representChar is already 1, so the branch is skipped and nothing more is sent.
		if( m_cAccountInfo.representChar <= 0 )
		{
			m_cAccountInfo.representChar = 1;

			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "Common.setRepresentHero", SetRepresentCharacter );

			SingletonTemplate<NetworkInstance>.Instance.sendPacket( "Common.setRepresentHero",
			                                                        m_cAccountInfo.representChar );
			return;
		}
	}


	/// <summary>
	/// 스테이지 가입하기 전의 데이터를 Clone()
	/// </summary>
	public void SetStageFormation( AccountFormation _cStageFormation )
	{
		// A null source logs an error and leaves the stored formation unchanged.
		if( _cStageFormation == null )
		{
			Debug.LogError( "_cStageFormation is null." );
			return;
		}

		// The values are copied into the existing array instead of taking over the caller's array,
		// so later edits to the caller's object do not change the stored formation. The loop is
		// bounded by this array's length, so the source must be at least as long.
		for( int i=0; i<m_cStageFormation.lFormations.Length; ++i )
		{
			m_cStageFormation.lFormations[i] = _cStageFormation.lFormations[i];
		}

		m_cStageFormation.formationOwner = _cStageFormation.formationOwner;
		// This only clears the local parameter; the caller's object and its reference are
		// untouched.
		_cStageFormation = null;
	}

	/// <summary>
	/// 방에 들어왔을 때 각각 진형 정보 가져와서 셋팅.
	/// </summary>
	public void SaveStageFormation(BaseDelegate.delegateFunc _func = null)
	{
		if( m_cStageFormation == null )
		{
			Debug.LogError( "m_cStageFormation is null." );
			return;
		}

		// A missing representative is set to 1 before sending, so the packet always carries a
		// positive representative value.
		if( m_cAccountInfo.representChar <= 0 )
		{
			m_cAccountInfo.representChar = 1;
		}
	
		// If no callback is given, the reply goes to SuccessSaveStageFormation, which only writes
		// a log line.
		if( _func == null )
			_func = SuccessSaveStageFormation;
		
		// The success delegate is registered under the same name as the packet, before the send.
		SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate( "Hero.Formation", _func );
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( "Hero.Formation",	m_cStageFormation.lFormations[0]
		                                                        								, m_cStageFormation.lFormations[1]
		                                                        								, m_cStageFormation.lFormations[2]
		                                                        								, m_cStageFormation.lFormations[3]
		                                                        								, m_cAccountInfo.representChar);
	}

	void SuccessSaveStageFormation( params object[] _argList )
	{
		Debug.Log( "UserInfoBase const SuccessSaveStageFormation" );
	}

	/// <summary>
	/// Sends the four arena slots without registering a success delegate here; the representative
	/// value is read through UserInfo.getInstance().
	/// </summary>
	public void SaveArenaFormation()
	{
		SingletonTemplate<NetworkInstance>.Instance.sendPacket( "Arena.Formation", m_cAccountInfo.formation[0]
		                                                        									, m_cAccountInfo.formation[1]
		                                                        									, m_cAccountInfo.formation[2]
		                                                                            , m_cAccountInfo.formation[3]
		                                                                            , UserInfo.getInstance().m_cAccountInfo.representChar);
	}

	/// <summary>
	/// Puts the characters with UIDs 1 and 5 into the stage formation, each only if it is absent,
	/// then saves the formation with the default callback. If no slot is free, AddFormation leaves
	/// the array as it was, but the save still runs.
	/// </summary>
	public void InitFormation()
	{
		int nMyselfCharUID = 1;
		if( false == IsOnFormation( nMyselfCharUID ) )
			AddFormation( nMyselfCharUID, false );

		nMyselfCharUID = 5;
		if( false == IsOnFormation( nMyselfCharUID ) )
			AddFormation( nMyselfCharUID, false );
		SaveStageFormation();
	}

	/// <summary>
	/// Linear scan of the stage formation; 0 is also found whenever an empty slot exists.
	/// </summary>
	public bool IsOnFormation( int _nCharUID )
	{
		for( int ii = 0; ii < m_cStageFormation.lFormations.Length; ++ii )
		{
			if( m_cStageFormation.lFormations[ii] == _nCharUID )
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Same scan over the account's arena formation array.
	/// </summary>
	public bool IsOnArenaFormation( int _nCharUID )
	{
		for( int ii = 0; ii < m_cAccountInfo.formation.Length; ++ii )
		{
			if( m_cAccountInfo.formation[ii] == _nCharUID )
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// 현재 진형에 캐릭터 추가.
	/// </summary>
	public void AddFormation( int _nCharUID, bool _bArena )
	{
		// The element list comes from the UserInfo singleton. The second pass below fetches the
		// same list again and resets each entry's m_IsDone flag before counting, so the flags left
		// over from earlier calls do not matter.
		List< ElementTypeCheck >	lHeroElementList = UserInfo.getInstance().m_eHeroElementList;
		List< ElementTypeCheck >	lAddElementList = new List<ElementTypeCheck>();
		int							nOldElementCount = 0;
		
		// Stage formations only: this counts the slotted heroes whose element is known and
		// remembers their entries. Each slot adds at most one entry because of the break. Example:
		// slots [3,7,0,0], with hero 3 fire and hero 7 water, give nOldElementCount 2 and the
		// entries fire and water.
		if( _bArena == false )
		{
			//. 기존 진형 구하기.
			for(int ii = 0; ii < m_cStageFormation.lFormations.Length; ++ii)
			{
				if( m_cStageFormation.lFormations[ii] == 0 )
					continue;
				
				for(int jj = 0; jj < lHeroElementList.Count; jj++)
				{
					if(lHeroElementList[jj].m_element == eELEMENTTYPE.UNKNOWN || (int)lHeroElementList[jj].m_element == 0)
						continue;
					
					if(m_cStageFormation.lFormations[ii] == lHeroElementList[jj].m_nHeroCode)
					{
						nOldElementCount++;
						lAddElementList.Add( lHeroElementList[jj] );
						break;
					}
				}
			}
		}
		
		// arrFormation is the stored array itself, not a copy, so the writes below change the
		// formation directly.
		int[]	arrFormation = m_cStageFormation.lFormations;
		if( _bArena )	arrFormation = m_cAccountInfo.formation;
		
		//. 빈자리에 UID 기입.
		for(int ii=0; ii<arrFormation.Length; ++ii)
		{
			if( arrFormation[ii] == 0 )
			{
				arrFormation[ii] = _nCharUID;
				break;
			}
		}
		
		if( _bArena == false )
		{
			List< ElementTypeCheck >	lnewHeroElementList = UserInfo.getInstance().m_eHeroElementList;
			int							nNewElementCount = 0;
			int							nNonDuppleElementCount = 0;
			
			for(int ii = 0; ii < lnewHeroElementList.Count; ii++)
			{
				lnewHeroElementList[ii].Init();
			}
			
			//. 신규 진형 구하기.
			for(int ii=0; ii<m_cStageFormation.lFormations.Length; ++ii)
			{
				if( m_cStageFormation.lFormations[ii] == 0 )
					continue;
				
				eELEMENTTYPE	eElementType = eELEMENTTYPE.UNKNOWN;
				
				for(int jj = 0; jj < lnewHeroElementList.Count; jj++)
				{
					if(m_cStageFormation.lFormations[ii] == lnewHeroElementList[jj].m_nHeroCode)
					{
						if(lnewHeroElementList[jj].m_IsDone)
							continue;
						if(lnewHeroElementList[jj].m_element == eELEMENTTYPE.UNKNOWN || (int)lnewHeroElementList[jj].m_element == 0)
							continue;
						
						//. 중복원소 고려안된 원소진형 갯수.
						if(eElementType != lnewHeroElementList[jj].m_element)
						{
							eElementType = lnewHeroElementList[jj].m_element;
	
							nNonDuppleElementCount++;
						}
						
						for(int kk = 0; kk < lAddElementList.Count; kk++)
						{
							if(lnewHeroElementList[jj].m_element == lAddElementList[kk].m_element)
							{
								nNewElementCount++;
	
								lnewHeroElementList[jj].m_IsDone = true;
								
								break;
							}
						}
					}
				}
			}
			
			// Example: the fire and water formation above, plus fire hero 9, gives old 2, new 3
			// and non-duplicate 3, so the combo is cleared. Adding a hero with no known element
			// keeps all three at 2, so the combo stays.
			if(nOldElementCount != nNewElementCount || nOldElementCount != nNonDuppleElementCount)
			{
				BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().SetSkillCombo( SkillInfoHolder.Empty );
			}
		}
		
		// The array is repacked after every add, for stage and arena formations alike.
		ArrangeFormationByOrder( ref arrFormation );
	}

	/// <summary>
	/// 현재 진형에서 캐릭터 제거.
	/// </summary>
	public void RemoveFormation( int _nCharUID, bool _bArena )
	{
		// Uses the same before and after element counting as AddFormation, but clears the slot
		// holding the UID instead of filling an empty one.
		List< ElementTypeCheck >	lHeroElementList = UserInfo.getInstance().m_eHeroElementList;
		List< ElementTypeCheck >	lRemoveElementList = new List<ElementTypeCheck>();
		int							nOldElementCount = 0;
		
		if( _bArena == false )
		{
			//. 기존 진형 구하기.
			for(int ii = 0; ii < m_cStageFormation.lFormations.Length; ++ii)
			{
				if( m_cStageFormation.lFormations[ii] == 0 )
					continue;
				
				for(int jj = 0; jj < lHeroElementList.Count; jj++)
				{
					if(lHeroElementList[jj].m_element == eELEMENTTYPE.UNKNOWN || (int)lHeroElementList[jj].m_element == 0)
						continue;
					
					if(m_cStageFormation.lFormations[ii] == lHeroElementList[jj].m_nHeroCode)
					{
						nOldElementCount++;
						lRemoveElementList.Add( lHeroElementList[jj] );
						break;
					}
				}
			}
		}
		
		int[]	arrFormation = m_cStageFormation.lFormations;
		if( _bArena )	arrFormation = m_cAccountInfo.formation;
		
		//. 진형 적용.
		for(int ii=0; ii<arrFormation.Length; ++ii)
		{
			if( arrFormation[ii] == _nCharUID )
			{
				arrFormation[ii] = 0;
				break;
			}
		}

		if( _bArena == false )
		{
			List< ElementTypeCheck >	lNewHeroElementList = UserInfo.getInstance().m_eHeroElementList;
			int							nNewElementCount = 0;
			int							nNonDuppleElementCount = 0;

			for(int ii = 0; ii < lNewHeroElementList.Count; ii++)
			{
				lNewHeroElementList[ii].Init();
			}
			
			//. 신규 진형 구하기.
			for(int ii=0; ii<m_cStageFormation.lFormations.Length; ++ii)
			{
				if( m_cStageFormation.lFormations[ii] == 0 )
					continue;

				eELEMENTTYPE	eElementType = eELEMENTTYPE.UNKNOWN;

				for(int jj = 0; jj < lNewHeroElementList.Count; jj++)
				{
					if(m_cStageFormation.lFormations[ii] == lNewHeroElementList[jj].m_nHeroCode)
					{
						if(lNewHeroElementList[jj].m_IsDone)
							continue;
						if(lNewHeroElementList[jj].m_element == eELEMENTTYPE.UNKNOWN || (int)lNewHeroElementList[jj].m_element == 0)
							continue;
						
						//. 중복원소 고려안된 원소진형 갯수.
						if(eElementType != lNewHeroElementList[jj].m_element)
						{
							eElementType = lNewHeroElementList[jj].m_element;
							
							nNonDuppleElementCount++;
						}
						
						for(int kk = 0; kk < lRemoveElementList.Count; kk++)
						{
							if(lNewHeroElementList[jj].m_element == lRemoveElementList[kk].m_element)
							{
								nNewElementCount++;
								
								lNewHeroElementList[jj].m_IsDone = true;
								
								break;
							}
						}
					}
					
				}
			}
			
			if(nOldElementCount != nNewElementCount || nOldElementCount != nNonDuppleElementCount)
			{
				BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance().SetSkillCombo( SkillInfoHolder.Empty );
			}
		}
		
		ArrangeFormationByOrder( ref arrFormation );
	}

	/// <summary>
	/// 현재 진형에 캐릭터 추가 가능 여부.
	/// </summary>
	public bool IsFormationAvailable( bool _bArena )
	{
		// Returns true as soon as any slot holds 0; a full formation returns false.
		int[]	arrFormation = m_cStageFormation.lFormations;
		if( _bArena )	arrFormation = m_cAccountInfo.formation;
		
		for(int ii=0; ii<arrFormation.Length; ++ii)
		{
			// 0 이 아닌 경우는 Continue.
			if(arrFormation[ii] == 0)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// 각각 진형의 순서에 따라 정렬함.
	/// </summary>
	/// <param name="arr"></param>
	public void ArrangeFormationByOrder(ref int[] arr)
	{
		// Looks up each positive UID in HeroManager, sorts the heroes by m_nFormationOrder, then
		// writes their m_nUID values back packed at the front with zeros after them. Both loops
		// use the stage formation's length as the bound for arr. Example: [7,0,3,0], where hero 3
		// has order 1 and hero 7 has order 2, becomes [3,7,0,0].
		HeroManager	heroManager = ManagerBase< HeroManager >.getInstance();
		HeroInfo	heroInfo;
		List< HeroInfo >	lHeroInfo = new List<HeroInfo>();
		int			nSortCount;
		HeroInfo	heroTemp;
		
		for(int ii = 0; ii < m_cStageFormation.lFormations.Length; ++ii)
		{
			if( arr[ii] <=  0 )
				continue;
			
			heroInfo = heroManager.getItem< HeroInfo >( arr[ii] );	
			
			// If any slotted UID has no hero entry, an error is logged and arr is left exactly as
			// it was, unsorted.
			if(heroInfo == null)
			{
				Debug.LogError("장착중인 캐릭터에 대한 정보가 없습니다.");
							
				return;
			}

			lHeroInfo.Add( heroInfo );
			
		}
		
		nSortCount = lHeroInfo.Count;
		// This is a bubble sort of adjacent swaps on strict greater-than, so heroes with equal
		// order keep their relative positions.
		for(int ii = 0; ii < nSortCount; ii++)
		{
			for(int jj = 0; jj < nSortCount - 1; jj++)
			{
				if(lHeroInfo[jj].m_nFormationOrder > lHeroInfo[(jj + 1)].m_nFormationOrder)
				{
					heroTemp = lHeroInfo[jj];
					lHeroInfo[jj] = lHeroInfo[(jj + 1)];
					lHeroInfo[(jj + 1)] = heroTemp;
				}
			}
		}

		for(int ii = 0; ii < m_cStageFormation.lFormations.Length; ++ii)
		{
			if(lHeroInfo.Count > ii)
				arr[ii] = lHeroInfo[ii].m_nUID;
			else
				arr[ii] = 0;
		}
	}
	
	/// <summary>
	/// 재화가 충분한지 확인.
	/// </summary>
	/// <param name="_eCostType"></param>
	/// <param name="_nNeedCostValue"></param>
	public bool IsEnoughCost( COMMONTYPE.eCOSTTYPE _eCostType, int _nNeedCostValue )
	{
		// A cost type that is not one of the four listed leaves the owned amount at 0, so it
		// passes only when the need is 0 or less. Example: GOLD with 500 owned and 500 needed
		// returns true, and 501 needed returns false.
		int		nOwnCost = 0;
		
		switch( _eCostType )
		{
		case COMMONTYPE.eCOSTTYPE.CASH:
			nOwnCost = m_cAccountInfo.cash;
			break;
		case COMMONTYPE.eCOSTTYPE.GOLD:
			nOwnCost = m_cAccountInfo.gold;
			break;
		case COMMONTYPE.eCOSTTYPE.BATTLE:
			nOwnCost = m_cAccountInfo.battle;
			break;
		case COMMONTYPE.eCOSTTYPE.DUNGEON:
			nOwnCost = m_cAccountInfo.dungeon;
			break;
		}
		
		if(nOwnCost < _nNeedCostValue)
			return false;
			
		return true;
	}

	/// <summary>
	/// 현재 챕터에 있는 모든 스테이지를 클리어 했는지 체크.
	/// </summary>
	public bool IsCleareChapter(int _nChapter)
	{
		//. 해당 챕터 정보.
		bool isClear = false;

		// A chapter counts as cleared when its stage 16 at difficulty 2 has status above 0. When
		// several entries match, the last one in list order decides.
		for(int ii = 0; ii < m_TryStageList.Count; ii++)
		{
			if(m_TryStageList[ii].chapter != _nChapter)
				continue;

			if(m_TryStageList[ii].stage != 16)
				continue;

			if(m_TryStageList[ii].difficulty != 2)
				continue;

			isClear = m_TryStageList[ii].status > 0 ? true : false;
		}

		// In normal mode, if the stage loaded in game is stage 16 of this chapter, its win flag is
		// used; difficulty is not compared in this fallback.
		if(false == isClear && eGAMEMODE.NORMAL == GlobalVariables.g_eGameMode)
		{
			if(null != InGameLoader.m_cInGameMain && null != InGameLoader.m_cInGameMain.m_cStageInfo && InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter == _nChapter
				&& InGameLoader.m_cInGameMain.m_cStageInfo.m_nStageCount == 16)
			{
				isClear = InGameLoader.m_cInGameMain.m_bIsWin;
			}
		}

		return isClear;
	}

	/// <summary>
	/// 해당 스테이지를 클리어 했는지 확인.
	/// </summary>
	public bool IsClearStage( int _nChapter, int _nStageCount )
	{
		bool isClear = false;
		// Difficulty is not compared, so the last entry for this chapter and stage, of any
		// difficulty, decides.
		int nCount = m_TryStageList.Count;
		for(int ii = 0; ii < nCount; ii++ )
		{
			// 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;

			if( m_TryStageList[ii].stage != _nStageCount )
				continue;

			isClear = ( m_TryStageList[ii].status > 0 ) ? true : false;
		}

		// In normal mode, if the record does not show a clear, a win on the same stage loaded in
		// game counts as a clear.
		if(false == isClear && eGAMEMODE.NORMAL == GlobalVariables.g_eGameMode)
		{
			if(null != InGameLoader.m_cInGameMain && null != InGameLoader.m_cInGameMain.m_cStageInfo && InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter == _nChapter
				&& InGameLoader.m_cInGameMain.m_cStageInfo.m_nStageCount == _nStageCount)
			{
				isClear = InGameLoader.m_cInGameMain.m_bIsWin;
			}
		}

		return isClear;
	}

	/// <summary>
	/// 스테이지의 난이도 까지 체크해서 클리어 했는지 확인.
	/// </summary>
	public bool IsClearStage( int _nChapter, int _nStageCount, int _nDifficulty )
	{
		// Also matches difficulty, both in the record and in the in-game fallback, where the int
		// is cast to eDifficultyOfStage.
		bool isClear = false;
		
		for(int ii = 0; ii < m_TryStageList.Count; ii++ )
		{
			// 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;
			
			if( m_TryStageList[ii].stage != _nStageCount )
				continue;
			
			if( m_TryStageList[ii].difficulty != _nDifficulty )
				continue;
			
			isClear = ( m_TryStageList[ii].status > 0 ) ? true : false;
		}

		if(false == isClear && eGAMEMODE.NORMAL == GlobalVariables.g_eGameMode)
		{
			if(null != InGameLoader.m_cInGameMain && null != InGameLoader.m_cInGameMain.m_cStageInfo && InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter == _nChapter
				&& InGameLoader.m_cInGameMain.m_cStageInfo.m_nStageCount == _nStageCount
				&& InGameLoader.m_cInGameMain.m_cStageInfo.m_eLvOfDifficulty == (COMMONTYPE.eDifficultyOfStage)_nDifficulty)
			{
				isClear = InGameLoader.m_cInGameMain.m_bIsWin;
			}
		}

		return isClear;
	}

	/// <summary>
	/// 해당 스테이지를 첫 클리어 했는지 확인. 추천달성보상 계산할 때 참조함.
	/// </summary>
	public bool IsClearStageAtFirst( int _nChapter, int _nStageCount )
	{
		// Here isClear means not yet cleared in the record. It is true when no entry exists or the
		// last matching entry has status 0 or below.
		bool	isClear = false;
		bool	bMatchStage = false;

		if(0 < m_TryStageList.Count)
		{
			bool	bCheck = false;

			for(int ii = 0; ii < m_TryStageList.Count; ii++ )
			{
				//. 현재 스테이지 클리어 데이터 스테이지 챕터.
				if(m_TryStageList[ii].chapter != _nChapter)
					continue;
				
				if(m_TryStageList[ii].stage != _nStageCount)
					continue;

				isClear = m_TryStageList[ii].status <= 0 ? true : false;

				bCheck = true;
			}

			if(false == bCheck)
				isClear = true;
		}
		else
		{
			isClear = true;
		}

		// The result also needs bMatchStage, which only becomes true in normal mode when the stage
		// loaded in game is this stage and was won. Outside normal mode this method always returns
		// false.
		if(eGAMEMODE.NORMAL == GlobalVariables.g_eGameMode)
		{
			if(null != InGameLoader.m_cInGameMain && null != InGameLoader.m_cInGameMain.m_cStageInfo && InGameLoader.m_cInGameMain.m_cStageInfo.m_nChapter == _nChapter
			   && InGameLoader.m_cInGameMain.m_cStageInfo.m_nStageCount == _nStageCount)
			{
				bMatchStage = InGameLoader.m_cInGameMain.m_bIsWin;
			}
		}
		
		return (isClear && bMatchStage);
	}

	/// <summary>
	/// 해당 스테이지를 한번이라도 플레이 했는지 체크.
	/// </summary>
	public bool IsPlayStage( int _nChapter, int _nStageCount )
	{
		// Any entry for the chapter and stage counts as played, whatever its status or difficulty.
		int nCount = m_TryStageList.Count;
		for(int ii = 0; ii < nCount; ii++ )
		{
			//. 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;
			
			if( m_TryStageList[ii].stage != _nStageCount )
				continue;
			
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// 해당 스테이지의 클리어 스테이지 리스트에서 status 값 반환. 별개수로 별표시 구분함.
	/// </summary>
	public int GetStageStatus( int _nChapter, int _nStageCount )
	{
		// Returns -1 when there is no entry; otherwise returns the status of the first entry in
		// list order, of any difficulty.
		int		status = -1;

		int nCount = m_TryStageList.Count;
		for(int ii = 0; ii < nCount; ii++ )
		{
			//. 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;
			
			if( m_TryStageList[ii].stage != _nStageCount )
				continue;
			
			status = m_TryStageList[ii].status;
			break;
		}
		
		return ( status );
	}

	///<summary>
	/// 해당 스테이지에서 났나간 횟수를 체크. 여러번 플레이하면서 참여횟수 증가함.
	///</summary>
	public int getStagePlayCount( int _nChapter, int _nStageCount )
	{
		// Returns the joinCount of the first matching entry of any difficulty, or 0 when there is
		// none.
		int nCount = m_TryStageList.Count;
		for(int ii = 0; ii < nCount; ii++ )
		{
			//. 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;
			
			if( m_TryStageList[ii].stage != _nStageCount )
				continue;
			
			return m_TryStageList[ii].joinCount;
		}
		
		return 0;
	}

	///<summary>
	/// 스테이지 입장 가능여부 확인.
	/// 가입한 챕터는 가입가능하고.
	/// 가입한 챕터에서 일반 얼마나 진행했는지로 어려움 난이도 체크 진행.
	///</summary>
	public bool IsPossibleJoinStage( int _nChapter, int _nStageIdx, COMMONTYPE.eDifficultyOfStage _eDifficulty )
	{
		// Chapter and stage are folded into chapter * 100 + stage, and entry is allowed up to the
		// last cleared stage of the open chapter; difficulty matters only when it is UNKNOWN.
		// Example: open chapter 3 with stage 5 cleared gives a limit of 305, so (3,5) and (2,99)
		// are allowed and (3,6) is not. This encoding holds only while stage indices stay below
		// 100.
		if(COMMONTYPE.eDifficultyOfStage.UNKNOWN == _eDifficulty)
			return false;

		int nClearStageID = m_nClearStageID;
		// SetStageState leaves -1 when nothing is cleared; clamping it to 0 makes the limit
		// exactly 100 times the open chapter.
		nClearStageID = Mathf.Max( 0, nClearStageID );

		int nMaxStageInChapter = 100;
		int nCurStageIndex = _nStageIdx + nMaxStageInChapter * _nChapter;
		int nLastStageIndex = nClearStageID + nMaxStageInChapter * m_nOpenChapterID;

		//. 오픈챕터 까지 왔는지 확인.
		if(nCurStageIndex <= nLastStageIndex)
			return true;

		return false;
	}

	/// <summary>
	/// 해당 챕터의 획득 별 갯수 총합 반환.
	/// </summary>
	public int getChapterStarCount( int _nChapter, int _nDifficulty  )
	{
		// Sums the rank of every entry with this chapter and difficulty; returns 0 when there is
		// no entry.
		int nRank = 0;

		for(int ii = 0; ii < m_TryStageList.Count; ii++ )
		{
			//. 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;

			//. 현재 스테이지 난이데 체크.
			if(m_TryStageList[ii].difficulty != _nDifficulty )
				continue;

			nRank += m_TryStageList[ii].rank;
		}

		return nRank;
	}

	/// <summary>
	/// 해당 스테이지의 획득한 별 갯수 반환.
	/// </summary>
	public int getStageStarCount( int _nChapter, int _nStageCount, int _nDifficulty )
	{
		// Returns the rank of the first entry matching all three keys, or 0 when there is none.
		int nCount = m_TryStageList.Count;
		for(int ii = 0; ii < nCount; ii++ )
		{
			//. 현재 스테이지 클리어 데이터 스테이지 챕터.
			if( m_TryStageList[ii].chapter != _nChapter )
				continue;

			//. 현재 스테이지 클리어 데이터 스테이지 스테이지 카운트.
			if(m_TryStageList[ii].stage != _nStageCount )
				continue;

			//. 현재 스테이지 난이데 체크.
			if(m_TryStageList[ii].difficulty != _nDifficulty )
				continue;
			
			return m_TryStageList[ii].rank;
		}

		return 0;
	}
	
	/// <summary>
	/// 유저 보유중인 재화 회수. ( 다이아, 골드 등등 )
	/// </summary>
	public void RefreshUI()
	{
		// Finds the TopBar object with a UITopBar script under the UI root and refreshes all of
		// it; does nothing if the bar is not found.
		UITopBar cUITopBar = null;
		
		GameObject cUITopBarObject 
			= Common.Util.GetChildObjectWithScriptFromRootObject< UITopBar >( out cUITopBar , Define.UI_ROOT, "TopBar" );
			
		if( cUITopBar != null ) 
			cUITopBar.Refresh( UITopBar.eRefreshType.RT_ALL );
	}

	/// <summary>
	/// 확인 사항 추가
	/// </summary>
	public bool IsArenaFormationInfo()
	{
		// True when any arena slot holds a positive UID.
		for(int index = 0; index < m_cAccountInfo.formation.Length; ++index)
		{
			if (m_cAccountInfo.formation[index] > 0) { return true; }
		}

		return false;
	}

	public void UpdateStageInfo( Stage _cStageData, bool _bIsWin, bool _bRefreshChapter = true )
	{
		// Merges a result into m_TryStageList, matching on chapter, stage and difficulty. A
		// matching entry keeps the higher rank and the higher status, and its joinCount rises by 1
		// on a win. Example: a stored entry with rank 2, given a winning result with rank 3, ends
		// with rank 3 and one more join.
		bool bNewRec = true;

		for( int ii=0; ii<m_TryStageList.Count; ++ii)
		{
			if(m_TryStageList[ii].chapter != _cStageData.chapter)
				continue;
			if( m_TryStageList[ii].stage != _cStageData.stage )
				continue;
			if( m_TryStageList[ii].difficulty != _cStageData.difficulty )
				continue;

			if( _bIsWin )
			{
				m_TryStageList[ii].joinCount += 1;
			}

			// 최고 기록 갱신
			bNewRec = false;
			m_TryStageList[ii].rank= Mathf.Max(m_TryStageList[ii].rank, _cStageData.rank);
			m_TryStageList[ii].status= Mathf.Max(m_TryStageList[ii].status, _cStageData.status);
		}

		// 현재 스테이지는 기존에 클리어 하지 못한 스테이지입니다. 따라서 리스트에 추가합니다.
		if( bNewRec )
		{
			// A new difficulty 2 entry starts with joinCount 1 on a win and 0 on a loss; other
			// difficulties start at 1 either way. The passed object itself is changed and stored
			// in the list.
			if( 2 == _cStageData.difficulty )
			{
				if( _bIsWin )
					_cStageData.joinCount = 1;
				else
					_cStageData.joinCount = 0;
			}
			else
			{
				_cStageData.joinCount = 1;
			}

			m_TryStageList.Add( _cStageData );
		}
		
		// Progress is always recomputed afterwards, so the derived chapter and stage fields match
		// the updated list.
		SetStageState( _bRefreshChapter );
	}

	public void SetStageState( bool _bRefreshChapter = true )
	{
		//기본 챕터 정보. 초기화이기때문에 무조건 오픈은 1챕터로 설정.
		m_nOpenChapterID = 1;
		//마지막으로 진행한 챕터 정보.
		m_nLastPlayChapterID = 0;
		//챕터의 마지막 스테이지 클리어 정보.
		m_nClearStageID = -1;
		//기본 월드맵 타입 설정.
		m_eOpenWorldMapType = ChapterInfo.eWorldMapType.RAGNAHEIM;

		// 스테이지 정보 획득으로 마지막(최후의) 스테이지 확인 테스트 & 정렬 테스트
		Dictionary< int, StageInfo > dicStageInfo = ManagerBase< StageManager >.getInstance().getItemsAll< int,StageInfo >( (int)StageManager.eSTAGETABLETYPE.STAGE_INFO );
		// If the stage table is unavailable, the method returns with the defaults just set (open
		// chapter 1, cleared stage -1) and does not touch the globals.
		if(null == dicStageInfo)
			return;

		//마지막으로 진행한 챕터 정보 구하기.
		foreach(Stage cStage in m_TryStageList)
		{
			if( cStage == null )
				continue;
			// Only cleared entries raise the last played chapter and get a sortNumber; uncleared
			// entries keep whatever sortNumber they had before.
			if( cStage.status <= 0 )		//. 클리어 하지 못한 스테이지는 제외한다.
				continue;

			m_nLastPlayChapterID = Mathf.Max( m_nLastPlayChapterID, cStage.chapter );

			//. step 1. 스테이지 sort id 찾기.
			foreach(KeyValuePair<int, StageInfo> kvp in dicStageInfo)
			{
				StageInfo cTableInfo = kvp.Value;
				// Matching is on chapter and stage only, so entries of different difficulty for
				// the same stage take the sort id of whichever row is found first.
				if( cTableInfo.m_nChapter == cStage.chapter && cTableInfo.m_nStageCount == cStage.stage )
				{
					cStage.sortNumber = cTableInfo.m_nSortUID;
					break;
				}
			}
		}

		//. step 2. 찾은 스테이지의 sort id 로 정렬하기.
		m_TryStageList.Sort( ( Stage _stage1, Stage _stage2 ) =>
		                    									{
																	// Ascending by sortNumber, so the entry furthest
																	// along in table order ends up last.
																	if(_stage1.sortNumber < _stage2.sortNumber)
																	{
																		return -1;
																	}
																	else if(_stage1.sortNumber > _stage2.sortNumber)
																	{
																		return 1;
																	}
																	else
																	{
																		return 0;
																	}
																} );

		//. step 3. 정렬한 마지막 데이터 로 마지막 스테이지 정보 구하기.
		Stage cLastStage = ( m_TryStageList.Count > 0 ) ? m_TryStageList[m_TryStageList.Count - 1] : null;

		//. step 4. 마지막 스테이지의 최대 도전 챕터 스테이지 정보 구하기.
		foreach(Stage cStage in m_TryStageList)
		{
			if(cStage == null)
				continue;

			if(cStage.status <= 0 )		//. 클리어 하지 못한 스테이지는 제외한다.
				continue;


			// This takes the highest cleared stage within the last played chapter. Example:
			// cleared entries (2,3), (2,7) and (1,16) give last chapter 2 and cleared stage 7.
			if( m_nLastPlayChapterID != cStage.chapter )	//. 마지막 참여 챕터의 데이터가 아닐 경우는 로직 진행하지 않음.
				continue;

			m_nClearStageID = Mathf.Max( m_nClearStageID, cStage.stage );
		}

		//. step 5. 마지막 클리어 스테이지 정보를 테이블에서 찾아서 다음 스테이지 정보 가져와서 데이터 구하기.
		foreach(KeyValuePair<int, StageInfo> kvp in dicStageInfo)
		{
			StageInfo cTableInfo = kvp.Value;
			// cLastStage is the last entry after sorting, whether cleared or not. The open chapter
			// becomes the table's next stage chapter, or the last played chapter when there is no
			// next stage, and never drops below its starting 1. Example: last entry (2,16) with a
			// next stage in chapter 3 opens chapter 3.
			if(cLastStage == null || cLastStage.chapter != cTableInfo.m_nChapter)
				continue;
			
			if(cLastStage.stage != cTableInfo.m_nStageCount)
				continue;
			
			if( cTableInfo.NEXT_STAGE == null )
			{
				m_nOpenChapterID = ( m_nLastPlayChapterID > m_nOpenChapterID ) ? m_nLastPlayChapterID : m_nOpenChapterID;
			}
			else
			{
				m_nOpenChapterID = ( cTableInfo.NEXT_STAGE.m_nChapter > m_nOpenChapterID ) 
					? cTableInfo.NEXT_STAGE.m_nChapter : m_nOpenChapterID;
			}
		}

		// The global world map is first set from the last played chapter; when refreshing, it is
		// then overwritten with the open chapter's map.
		m_eOpenWorldMapType = ManagerBase< StageManager >.getInstance().GetWorldMapType( m_nOpenChapterID );

		GlobalVariables.g_eCurrentWorldMap = ManagerBase< StageManager >.getInstance().GetWorldMapType( m_nLastPlayChapterID );

		// With _bRefreshChapter false, g_nCurrentChapter keeps its previous value.
		if(_bRefreshChapter==false)
			return;

		GlobalVariables.g_nCurrentChapter = m_nOpenChapterID;
		GlobalVariables.g_eCurrentWorldMap = m_eOpenWorldMapType;
		if(m_nOpenChapterID <= 0)
			m_nOpenChapterID = 1;
	}

	/// <summary>
	/// 방금 전에 클리어 한 스테이지가 처음으로 3별을 받는지 체크.
	/// </summary>
	public bool IsNowStageFirstRank_3_Clear()
	{
		// Builds the current stage from the globals: chapter, stage number, and BOSS or NORMAL
		// difficulty from the boss flag. Returns true when there is no record of it or its rank is
		// below 3. Returns false when the rank is 3 or more, or when no table row matches.
		Stage	cStage = new Stage();
		cStage.chapter = GlobalVariables.g_nCurrentChapter;
		cStage.difficulty = GlobalVariables.g_bCurrentStageIsBoss == true ? ( int )COMMONTYPE.eDifficultyOfStage.BOSS :  ( int )COMMONTYPE.eDifficultyOfStage.NORMAL;

		Dictionary< int, StageInfo >	dicStageInfo = ManagerBase< StageManager >.getInstance().getItemsAll< int,StageInfo >( (int)StageManager.eSTAGETABLETYPE.STAGE_INFO );

		foreach(KeyValuePair<int, StageInfo> kvp in dicStageInfo )
		{
			StageInfo cTableInfo = kvp.Value;
			if( cTableInfo.m_nChapter != cStage.chapter )
				continue;
			
			// Table rows are matched on m_nStageIdx against the global stage number, while records
			// are then matched on that row's m_nStageCount.
			if( cTableInfo.m_nStageIdx != GlobalVariables.g_nCurrentStageNumber )
				continue;

			if( ( int )cTableInfo.m_eLvOfDifficulty != cStage.difficulty )
				continue;

			Stage data = m_TryStageList.Find( tempdata =>
			                                  {
				if( tempdata.chapter != cTableInfo.m_nChapter )
					return false;

				if( tempdata.stage != cTableInfo.m_nStageCount )
					return false;

				if( tempdata.difficulty != ( int )cTableInfo.m_eLvOfDifficulty )
					return false;
					
				return true;
			} );

			//. 공략완료 한 스테이지 정보가 없으면 최초 진행.
			if( data == null )
			{
				return true;
			}

			//. 공략완료 한 스테이지가 3별 획득 이전 단계였으면 최초 진행.
			if( data.rank < 3 )
			{
				return true;
			}

			break;
		}
		
		return false;
	}

	/// <summary>
	/// Uses the same lookup as IsNowStageFirstRank_3_Clear, but counts the stage as a first clear
	/// when there is no record or its rank is 0.
	/// </summary>
	public bool IsNowFirstClear()
	{
		Stage	cStage = new Stage();
		cStage.chapter = GlobalVariables.g_nCurrentChapter;
		cStage.difficulty = GlobalVariables.g_bCurrentStageIsBoss == true ? ( int )COMMONTYPE.eDifficultyOfStage.BOSS :  ( int )COMMONTYPE.eDifficultyOfStage.NORMAL;
		
		Dictionary< int, StageInfo >	dicStageInfo = ManagerBase< StageManager >.getInstance().getItemsAll< int,StageInfo >( (int)StageManager.eSTAGETABLETYPE.STAGE_INFO );

		foreach(KeyValuePair<int, StageInfo> kvp in dicStageInfo )
		{
			StageInfo cTableInfo = kvp.Value;
			if( cTableInfo.m_nChapter != cStage.chapter )
				continue;
			
			if( cTableInfo.m_nStageIdx != GlobalVariables.g_nCurrentStageNumber )
				continue;

			if( ( int )cTableInfo.m_eLvOfDifficulty != cStage.difficulty )
				continue;

			Stage data = m_TryStageList.Find( tempdata =>
			                                  {
				if( tempdata.chapter != cTableInfo.m_nChapter )
					return false;

				if( tempdata.stage != cTableInfo.m_nStageCount )
					return false;

				if( tempdata.difficulty != ( int )cTableInfo.m_eLvOfDifficulty )
					return false;
					
				return true;
			} );

			//. 공략완료 한 스테이지 정보가 없으면 최초 진행.
			if( data == null )
			{
				return true;
			}

			//. 공략완료 한 스테이지의 rank가 0이면 최초 진행.
			if( data.rank == 0 )
			{
				return true;
			}

			break;
		}
		
		return false;
	}

	/// <summary>
	/// Returns the stars newly earned on the current stage, using the same table and record lookup.
	/// That is _nRank when there is no record, the difference when the record is lower, and 0
	/// otherwise. Example: recorded rank 1 and a new rank of 3 return 2.
	/// </summary>
	public int nGainStarCount( int _nRank )
	{
		Stage	cStage = new Stage();
		cStage.chapter = GlobalVariables.g_nCurrentChapter;
		cStage.stage = GlobalVariables.g_nCurrentStageNumber;
		cStage.difficulty = GlobalVariables.g_bCurrentStageIsBoss == true ? ( int )COMMONTYPE.eDifficultyOfStage.BOSS :  ( int )COMMONTYPE.eDifficultyOfStage.NORMAL;
		
		Dictionary< int, StageInfo >	dicStageInfo = ManagerBase< StageManager >.getInstance().getItemsAll< int,StageInfo >( (int)StageManager.eSTAGETABLETYPE.STAGE_INFO );

		foreach(KeyValuePair<int, StageInfo> kvp in dicStageInfo )
		{
			StageInfo cTableInfo = kvp.Value;
			if( cTableInfo.m_nChapter != cStage.chapter )
				continue;
			
			if( cTableInfo.m_nStageIdx != GlobalVariables.g_nCurrentStageNumber )
				continue;

			if( ( int )cTableInfo.m_eLvOfDifficulty != cStage.difficulty )
				continue;

			Stage data = m_TryStageList.Find( tempdata =>
			                                  {
				if( tempdata.chapter != cTableInfo.m_nChapter )
					return false;

				if( tempdata.stage != cTableInfo.m_nStageCount )
					return false;

				if( tempdata.difficulty != ( int )cTableInfo.m_eLvOfDifficulty )
					return false;
					
				return true;
			} );

			//. 공략완료 한 스테이지 정보가 없으면 최초 진행.
			if( data == null )
			{
				return _nRank;
			}

			//. 안받은 획득한 별이 있으면 진행.
			if( data.rank < _nRank )
			{
				int nminus = _nRank - data.rank;
				if( nminus > 0 )
					return nminus;
			}

			break;
		}
		
		return 0;
	}

	/// <summary>
	/// Sums GetBattlePower(true) over the stage formation heroes found in InvenHeroManager,
	/// skipping empty slots and unknown heroes. It then passes the shortfall, as a percentage of
	/// the stage's power, to InGameLoader and returns the sum. Example: stage power 1000 and
	/// formation power 800 give a penalty of 20; a formation power of 1200 gives -20.
	/// </summary>
	public int RefreshUserBattlePowerPanalty( int _nStageBattlePower )
	{		
		int nCount = m_cStageFormation.lFormations.Length;
		int nFormationBattlePower = 0;
		
		InvenHeroInfo	cInvenHeroInfo = null;
		InvenHeroManager cHeroMgr = BaseListManager< InvenHeroManager, InvenHeroInfo, long >.getInstance(); 
		
		for(int ii = 0; ii < nCount; ++ii)
		{
			if( m_cStageFormation.lFormations[ii] <= 0)
				continue;
				
			cInvenHeroInfo = cHeroMgr.getValueWithKey( m_cStageFormation.lFormations[ii] );
			if( cInvenHeroInfo == null )
				continue;

			nFormationBattlePower += cInvenHeroInfo.GetBattlePower( true );
		}
		
		float	fPanalty = ( float )( _nStageBattlePower - nFormationBattlePower ) / ( float )_nStageBattlePower * 100;
		InGameLoader.SetpowerPenalty( fPanalty );

		return nFormationBattlePower;
	}

	/// <summary>
	/// Builds "chapter_stage" from the last played chapter's stage array. The position looked up is
	/// m_nClearStageID when _bCurrentStageApply is true and one less otherwise, so cleared stage 7
	/// gives position 6 by default. Returns "1_1" when the chapter row or the stage row is missing.
	/// </summary>
	public string GetLastClearChapterStage( bool _bCurrentStageApply = false )
	{
		//. 진행중인 스테이지를 적용한 마지막 스테이지 위치 구하기.
		int nLastClearStageInChatptr = ( true == _bCurrentStageApply ? m_nClearStageID : ( m_nClearStageID - 1 ) );

		ChapterInfo tableChapterInfo = ManagerBase< StageManager >.getInstance().getItem< ChapterInfo >( (int)StageManager.eSTAGETABLETYPE.STAGE_CHAPTER, m_nLastPlayChapterID );
		if( null == tableChapterInfo )
			return "1_1";

		int nStageUID = tableChapterInfo.getStageUIDFromArray( nLastClearStageInChatptr );

		StageInfo tableStageInfo = ManagerBase< StageManager >.getInstance().getItem< StageInfo >( (int)StageManager.eSTAGETABLETYPE.STAGE_INFO, nStageUID );
		if( null == tableStageInfo )
			return "1_1";
	
		return string.Format( "{0}_{1}", tableChapterInfo.m_nUID, tableStageInfo.m_nStageCount );
	}

	/// <summary>
	/// 받지않은 출첵 보상이 있는지.
	/// </summary>
	/// <returns>출첵보상 존재 여부</returns>
	public bool IsRewardAttendance()
	{
		// Tries each integer from 1 up to EVENT cast to eAttendanceType; any value without a case
		// in IsRewardAttendanceByType adds nothing.
		for(int ii = 1; ii <= ( int ) eAttendanceType.EVENT; ++ii )
		{
			//. 출첵보상이 있으면 true.
			if( IsRewardAttendanceByType( ( eAttendanceType )ii ) )
				return true;
		}

		return false;
	}

	/// <summary>
	/// 출첵 보상이 있는지.
	/// </summary>
	/// <returns>출첵보상 존재 여부</returns>
	public bool IsRewardAttendanceByType( eAttendanceType _eType )
	{
		switch( _eType )
		{
		// A reward is pending when isGet equals GET; a null attendance counts as no reward.
		case eAttendanceType.COMMON:	return ( ( m_cAttendance != null ) ? ( m_cAttendance.isGet == ( int ) eAttendanceGetState.GET ) : false );
		case eAttendanceType.RETURN:	return ( ( m_cReturnAttendance != null ) ? ( m_cReturnAttendance.isGet == ( int ) eAttendanceGetState.GET ) : false );
		case eAttendanceType.PACKAGE:	return m_bPackageAttendance;
		case eAttendanceType.EVENT:
			{			
				// The EVENT type has a pending reward if any event entry's isGet equals GET; a
				// null list means none.
				if( m_cEventAttendanceList != null )
				{
					int count = m_cEventAttendanceList.Count;
					for(int ii = 0; ii < count; ++ii )
					{
						if( ( int ) eAttendanceGetState.GET == m_cEventAttendanceList[ii].isGet )
							return true;
					}
				}
			}
			break;
		}


		return false;
	}

	/// <summary>
	/// 출첵 테이블 리스트 반환.
	/// </summary>
	/// <returns>출첵 테이블 리스트</returns>
	public List< AttendanceTable > GetAttendanceTableList( eAttendanceType _eType, int _nGroup = -1 )
	{
		switch( _eType )
		{
		case eAttendanceType.COMMON:
			return m_AttendanceTableList.FindAll( item =>{
				// The group comes from the server month's parity: odd months pick group 2 and even
				// months group 1 (March gives 3 % 2 + 1 = 2). Days after 28 are dropped.
				if( item.group != ( ( SingletonTemplate< DontDestroyInstance >.Instance.ServerTime.Month % 2 ) + 1 ) )
					return false;

				//. 출첵 (CommonAttendance) 은 28일치만 표시 함.
				if( item.day > 28 )
					return false;

				return true;
			} );
			
		// Needs m_cReturnAttendance to be set; its type picks between the new list and the return
		// list.
		case eAttendanceType.RETURN:		return ( m_cReturnAttendance.type == ( int )eAttendanceType.COMMON ) ? m_NewAttendanceTableList : m_ReturnAttendanceTableList;
		case eAttendanceType.PACKAGE:
			// PACKAGE applies the same month-parity and 28-day filter to the same list as COMMON.
			return m_AttendanceTableList.FindAll( item =>{
				if( item.group != ( ( SingletonTemplate< DontDestroyInstance >.Instance.ServerTime.Month % 2 ) + 1 ) )
					return false;
				
				//. 출첵 (CommonAttendance) 은 28일치만 표시 함.
				if( item.day > 28 )
					return false;
				
				return true;
			} );
			
		case eAttendanceType.EVENT:
			{
				// With -1, the stored list itself is returned, so changes by the caller affect it;
				// any other group returns a new filtered list.
				if( _nGroup != -1 )
					return m_EventAttendanceTableList.FindAll( item => item.group == _nGroup );
				else
					return m_EventAttendanceTableList;
			}
			
		}

		// Any type without a case gets null.
		return null;
	}

	public Attendance GetEventAttendanceByGroup( int _nGroup )
	{
		// Returns the first entry whose group matches, or null when the list is null or has no
		// match.
		if( m_cEventAttendanceList != null )
		{
			int count = m_cEventAttendanceList.Count;
			for(int ii = 0; ii < count; ++ii )
			{
				if( m_cEventAttendanceList[ii].group == _nGroup )
				{
					return m_cEventAttendanceList[ii];
				}
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Fixed points per raid difficulty; any value not listed gets 100, the same as EASY.
	/// </summary>
	public static int GetRaidPoint( COMMONTYPE.eDifficultyOfRaid _Difficult )
	{
		switch( _Difficult )
		{
		case COMMONTYPE.eDifficultyOfRaid.EASY:			return 100;
		case COMMONTYPE.eDifficultyOfRaid.NORMAL:		return 130;
		case COMMONTYPE.eDifficultyOfRaid.HARD:			return 160;
		case COMMONTYPE.eDifficultyOfRaid.VERY_HARD:	return 200;
		}

		return 100;
	}
}
