/*
 * Loads achievement table rows into a cache grouped by condition key, applies server progress to
 * them, and batches local progress into count-update packets. parsingDetailAndKey builds each
 * entry and passes it to addCacheItem, which files it under a type_detail_subId key and records
 * that key in a per-type list. setAchieveList overwrites counts and flags from the server.
 * Gameplay queues increments with AddAchieveUpdateList and flushes them with AchieveIncrease,
 * which may refetch the list first. Reward claims go through RequestAchieveReward and
 * RecvAchieveReward, and getCurAchievementData decides which entry of a key is current.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

using JsonData = LitJson.JsonData;
using JsonMapper = LitJson.JsonMapper;
using System.Data;

// 20150728 업적 시스템 중 데일리 및 업적 데이터를 관리하는 매니져 클래스.
/// <summary>
/// AchievementManager.
/// 업적 시스템 중 데일리 및 업적 데이터를 관리하는 매니져 클래스.
/// </summary>
public class AchievementManager : ManagerBase<AchievementManager>
{

	/// <summary>
	/// Cache lookup registered with the base class in the constructor. Only type 0 is accepted.
	/// With a null key it returns the whole condition-key dictionary, and with a key it returns
	/// that key's list. Any other type, a missing key or a null argument array yields null. The
	/// first argument goes through int.Parse, so a non-numeric value throws.
	/// </summary>
	public object getCachedItem(params object[] _arglist)
	{
		if (_arglist == null)
			return null;

		if (_arglist [0] == null)
			return null;

		int nType = int.Parse (_arglist [0].ToString ());
		if (nType < 0 || nType >= 1)
			return null;

		string strKey = null;
		switch (nType) {
		case 0:
			if( _arglist[1] == null )
				return m_dicAchievementList as object;

			strKey = _arglist[1].ToString ();

			if(m_dicAchievementList.ContainsKey(strKey))
				return m_dicAchievementList[strKey] as object;
			break;
		default:
			break;
		}

		return null;
	}

	private static int TYPE_ACHIEVEMENT;
	private static int TYPE_MAX;

	/// <summary>
	/// Cache insert that parsingDetailAndKey calls with (type, condition key, data). Each data
	/// object is appended to its key's list, and the list is created on first use. Unlike
	/// setTableData, no UID check is made, so a row parsed twice is stored twice. The entry's
	/// condition key is also recorded once in the per-type key list that getAchievementKeyList
	/// hands out.
	/// </summary>
	public void addCacheItem(params object[] _arglist)
	{
		if (_arglist == null)
			return;
		
		if (_arglist [0] == null || _arglist [1] == null || _arglist [2] == null)
			return;

		int nType = int.Parse (_arglist [0].ToString ());
		string strKey = _arglist [1].ToString ();

		if (nType < 0 || nType >= 1)
			return;
		
		switch (nType) 
		{
		case 0:

			// 테이블의 조건 문자열을 Key 값으로 하여 리스트에 넣는다.
			AchievementData cData = _arglist [2] as AchievementData;
			if( cData != null )
			{
				if(m_dicAchievementList.ContainsKey(strKey))
				{
					m_dicAchievementList[strKey].Add(cData);
				}
				else
				{
					List<AchievementData> list = new List<AchievementData>();
					list.Add(cData);
					m_dicAchievementList.Add(strKey, list);
				}

				// Types other than these five are stored in the dictionary but appear in no type
				// key list, so getAchievementKeyList never returns their keys.
				switch(cData.m_eType)
				{
					case eACHIEVEMENT_TYPE.DAILY_MISSION:
					{
						if(!m_AchieveTypeKey_Dayly.Contains(cData.m_strConditionType))
							m_AchieveTypeKey_Dayly.Add(cData.m_strConditionType);
					}
						break;

					case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
					{
						if(!m_AchieveTypeKey_Challenge.Contains(cData.m_strConditionType))
							m_AchieveTypeKey_Challenge.Add(cData.m_strConditionType);
					}
						break;
						
					case eACHIEVEMENT_TYPE.ACHIEVEMENT:
					{
						if(!m_AchieveTypeKey_Achievement.Contains(cData.m_strConditionType))
							m_AchieveTypeKey_Achievement.Add(cData.m_strConditionType);
					}
						break;
					case eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT:
					{
						if(!m_AchieveTypeKey_StarObtain.Contains(cData.m_strConditionType))
							m_AchieveTypeKey_StarObtain.Add(cData.m_strConditionType);
					}
						break;
					case eACHIEVEMENT_TYPE.ORDEAL_SEA:
					{
						if(!m_AchieveTypeKey_OrdealSea.Contains(cData.m_strConditionType))
							m_AchieveTypeKey_OrdealSea.Add(cData.m_strConditionType);
					}
						break;
				}
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Maps a condition key to every table entry that shares it, so all steps of a challenge chain
	/// sit under one key. List order matters, because getCurAchievementData takes the first
	/// qualifying non-challenge entry.
	/// </summary>
	public Dictionary<string, List<AchievementData>> m_dicAchievementList = new Dictionary<string, List<AchievementData>>();
	/// <summary>
	/// Per-type key lists, each holding a condition key at most once; getAchievementKeyList returns
	/// them by reference.
	/// </summary>
	private List<string> m_AchieveTypeKey_Dayly = new List<string>();
	private List<string> m_AchieveTypeKey_Challenge = new List<string>();
	private List<string> m_AchieveTypeKey_Achievement = new List<string>();
	private List<string> m_AchieveTypeKey_StarObtain = new List<string>();
	private List<string> m_AchieveTypeKey_OrdealSea = new List<string>();
	/// <summary>
	/// Payload for the count-update packet, rebuilt by AchieveIncreaseSend and RecvAchieveInit.
	/// SendAchieveIncrease reads it later from a coroutine, so it must not be cleared between
	/// building and sending.
	/// </summary>
	private List<Dictionary<string, object>> m_SendValueList = new List<Dictionary<string, object>>();
	
	/// <summary>
	/// Scratch reference used by getAchieveOrderNumber; it points at a live list inside
	/// m_dicAchievementList.
	/// </summary>
	private List<AchievementData> bufList;
 
	// ========================================================================== //

	public AchievementManager() : base()
	{
		if(m_SendValueList == null)
		{
			m_SendValueList = new List<Dictionary<string, object>>();
		}
	
		// The Unix epoch is earlier than any server time, so IsNeedRefreshAchievementInfo reports
		// a refresh whenever the server's day of month is not 1.
		m_dtRefreshedDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		if (m_arrTableName == null)
			m_arrTableName = new string[]{
				DBDATA.TABLE_NAME_ACHIEVE
			};
		if (m_arrTableKey == null)
			m_arrTableKey = new string[]{
				DBDATA.INDEX_NAME_ACHIEVE
			};
		
		// With caching on and both delegates registered, the base class routes parsed rows into
		// addCacheItem and lookups into getCachedItem.
		m_bUseCache = true;
		m_delGetCachedItem = new ManagerBase<AchievementManager>.getCachedItem (getCachedItem);
		m_delAddCacheItem = new ManagerBase<AchievementManager>.addCacheItem (addCacheItem);

		if (m_bUseCache) {
			if( m_dicAchievementList == null ) m_dicAchievementList = new Dictionary<string, List<AchievementData>>();
		}
	}

	/// <summary>
	/// Shows the tooltip for the entry that setAchieveList picked, but only after chapter 1 is
	/// cleared. Before that the entry is kept, but setAchieveList sets it back to null on its next
	/// call, so an unshown notice is lost then.
	/// </summary>
	public void ShowAchievementCompletedNotice()
	{

		if(m_newCompletedData != null)
		{
			if(UserInfo.getInstance().IsCleareChapter(1))
			{
				GameTooltip.Show(eTooltipType.ACHIEVEMENT_COMPLETE, m_newCompletedData);
				m_newCompletedData = null;
			}

		}
		
	}
	
	/// <summary>
	/// The finalizer empties the cached lists through clearValues.
	/// </summary>
	~AchievementManager()
	{
		clearValues ();
	}
	
	// Override.
	public override void clearValues ()
	{
		// Clearing each list before the dictionary also empties any list reference held outside
		// it, such as bufList.
		base.clearValues ();

		if (m_dicAchievementList != null) {

			foreach (KeyValuePair<string, List<AchievementData>> item in m_dicAchievementList) {
				item.Value.Clear();
			}

			m_dicAchievementList.Clear();
		}

		m_AchieveTypeKey_Dayly.Clear ();
		m_AchieveTypeKey_Challenge.Clear ();
		m_AchieveTypeKey_Achievement.Clear ();

	}
	
	// Override.
	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		// T의 Out 파라메터를 초기화합니다.
		_out = (typeof(T).IsValueType ? default(T) : System.Activator.CreateInstance<T>());

		// Fills an AchievementData from one table row. Integers and booleans go through the base
		// parsing helpers. The title and description fields are string-table keys, resolved
		// through StringsManager.
		AchievementData cData = _out as AchievementData;
		if (cData != null) 
		{
			cData.m_nUID = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_UID].ToString ());
			cData.m_eType = (eACHIEVEMENT_TYPE)(getIntToString (_cDataRow [DBDATA.TABLE_FIELD_ACHIEVE_CATEGORY].ToString ()));
			cData.m_nLimitAccountLv = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_LIMIT_ACCOUNT_LEVEL].ToString ());
			cData.m_nPreAchieveUID = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_PRE_ACHIEVE_UID].ToString ());
			cData.m_nNextAchieveUID = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_NEXT_ACHIEVE_UID].ToString ());;
			
			cData.m_strName = StringsManager.getInstance().getStrings (ENUM_STRING_TABLE.CLIENTMESSAGESTRING_TABLE, _cDataRow[DBDATA.TABLE_FIELD_ACHIEVE_TITLE].ToString ());
			cData.m_strContents = StringsManager.getInstance().getStrings (ENUM_STRING_TABLE.CLIENTMESSAGESTRING_TABLE, _cDataRow [DBDATA.TABLE_FIELD_ACHIEVE_DESC].ToString ());

			string strKeyTypeKey = _cDataRow[DBDATA.TABLE_FIELD_ACHIEVE_CONDITION_DETAIL].ToString ();
			if (strKeyTypeKey != null)
			{
				cData.m_nSubConditionType = getIntToString(_cDataRow[DBDATA.TABLE_FIELD_ACHIEVE_CONDITION_SUB_ID].ToString ());
				// The key joins the numeric type, the detail text and the sub id; type value 2,
				// detail COUNT_ACCOUNT and sub id 1 give 2_COUNT_ACCOUNT_1. Lookups build the same
				// key from eAchieveKeyType.ToString(), so the detail text must match an enum name
				// exactly for a row to be found.
				cData.m_strConditionType = string.Format ("{0}_{1}_{2}", (int)cData.m_eType, strKeyTypeKey, cData.m_nSubConditionType);
			}
			
			cData.m_nConditionCount = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_ACHIEVE_CONDITION_VALUE].ToString ());
			cData.m_eRewardType = (COMMONTYPE.eREWARDTYPE)getIntToString (_cDataRow [DBDATA.TABLE_FIELD_COMPLETE_REWARD_TYPE].ToString ());
			cData.m_nRewardCode = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_COMPLETE_REWARD_ID].ToString ());
			cData.m_nRewardCount = getIntToString (_cDataRow [DBDATA.TABLE_FIELD_COMPLETE_REWARD_VALUE].ToString ());
			cData.m_bIsEnable = getBoolToString (_cDataRow [DBDATA.TABLE_FIELD_ISENABLE].ToString ());
			cData.m_eAchieve_Tutorial_LinkType = (eACHIEVEMENT_TUTORIAL_LINK_TYPE)getIntToString(_cDataRow[DBDATA.TABLE_FIELD_ACHIEVE_LINK_TYPE].ToString());

#region market achieve id for reporting
			var acheivementId = _cDataRow[DBDATA.TABLE_FIELD_MARKET_ACHIEVE_ID].ToString().Trim();
			// A market id that contains null in any letter case counts as absent.
			// m_strMarketAchieveId then stays unset, and no platform unlock is reported for the
			// entry.
			if (!acheivementId.ToLower().Contains("null"))
				cData.m_strMarketAchieveId = acheivementId;
#endregion
			
			// 아이콘 (Atlas, Sprite)
			string strAtlas = _cDataRow[DBDATA.TABLE_FIELD_ACHIEVE_ATLAS].ToString();
			if(!string.IsNullOrEmpty(strAtlas))
			{
				// Index 0 receives the atlas path under STR_ROOT_PATH and index 1 the sprite name,
				// both resolved from the same atlas field.
				cData.m_arrIconPath[0] = string.Format("{0}{1}", STR_ROOT_PATH, ResourceManager.getInstance().getValueAtlasPath(strAtlas));	// Atlas Path
				cData.m_arrIconPath[1] = ResourceManager.getInstance().getValueSpriteName(strAtlas);												// Sprite Name		
			}
		}

		// The condition key serves both as the cache key for addCacheItem and as the value
		// returned to the base loader.
		string strTableKey = cData.m_strConditionType;
		if (m_delAddCacheItem != null ) 
		if(m_bUseCache)
		{
			m_delAddCacheItem(_nType, strTableKey, _out);
		}
		return strTableKey;
	}

	AchievementData m_newCompletedData = null;
	/// <summary>
	/// Applies server progress. Status 2 marks an entry completed, status 1 marks it claimable and
	/// not completed, and any other status leaves it neither. Returns false for a null or empty
	/// list and true otherwise, even when no id matched a cached entry.
	/// </summary>
	public bool setAchieveList( List<Achieve> _achieveList, bool _bIsUpdateData  )
	{
		// Reset first, so a notice from an earlier call is not shown again.
		m_newCompletedData = null;
		
		if ( _achieveList == null )
			return false;

		if ( _achieveList.Count <= 0 )
			return false;

		bool isNewAcheiveDataCompleted = false;
		bool isRewardAchieveExisted = false;
		AchievementData cData = null;
		foreach ( Achieve item in _achieveList ) {
			cData = getAchievementData (item.achieveId);
			if (cData == null)
				continue;

			// The claim flag is cleared for every matched entry, so only entries the server
			// reports as status 1 stay claimable.
			cData.m_bIsRewardEnable = false;

			if (item.status == 2) {
				cData.m_bIsCompleted = true;
			}else{

				if(item.status == 1)
				{
					cData.m_bIsRewardEnable = true;
					isRewardAchieveExisted = true;
					
					// A claimable entry counts as newly completed only when its stored count
					// differs from the server's, so receiving the same list twice shows no notice.
					isNewAcheiveDataCompleted = (cData.m_nCount != item.myConditionCount);
					if(isNewAcheiveDataCompleted)
					{
						switch(cData.m_eType)
						{
							case eACHIEVEMENT_TYPE.DAILY_MISSION :
							case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT :
							case eACHIEVEMENT_TYPE.ACHIEVEMENT :
								// Only daily, challenge and regular achievement types become the
								// notice target; the last one of them in the list wins.
								m_newCompletedData = cData;
								break;
						}
					}
				}

				cData.m_bIsCompleted = false;
			}

			// Server counts above the goal are capped; with goal 10 and a server count of 12, the
			// stored count is 10. The capped value is also written back into the incoming item.
			if (cData.m_nConditionCount < item.myConditionCount)
				item.myConditionCount = cData.m_nConditionCount;

			cData.m_nCount = item.myConditionCount;
		}

		// 현재 UI 탭을 열어놓은 상황이라면.
		if ( UI_Manager.Instance.UI_CurInstanceType == eUI_InstanceType.EUI_ACHIEVEMENT )
		{
			// The open achievement tab is refreshed and re-sorted so it shows the new flags at
			// once.
			UIAchievement cInstance = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);
			if(cInstance != null)
			{
				cInstance.UpdateData(cInstance.m_cAchievementTab.m_eTab);
				cInstance.Sort(cInstance.m_cAchievementTab.m_eTab);
			}
		}

		// The top-bar badge is lit when any matched entry is claimable, whatever its type.
		UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_ACHIEVEMENT, isRewardAchieveExisted);

		// The completion notice is held back in the dungeon scene and shown only when the caller
		// passes _bIsUpdateData as true.
		if(Application.loadedLevelName != ConstString.DUNGEON_SCENE_NAME)
		{
			if(_bIsUpdateData && isNewAcheiveDataCompleted)
			{
				ShowAchievementCompletedNotice();
			}
		}
		return true;
	}

	/// <summary>
	/// Adds one entry outside the cache path and ignores null or empty keys. The type key list
	/// receives the entry's own m_strConditionType, while the dictionary uses _strConditionType,
	/// and the two can differ. An entry whose UID is already under the key is not added again.
	/// </summary>
	public void setTableData( string _strConditionType, AchievementData _cAchievementData )
	{
		if (_strConditionType == null)
			return;
		
		if (_strConditionType.Length <= 0)
			return;
		
		switch (_cAchievementData.m_eType) 
		{
		case eACHIEVEMENT_TYPE.DAILY_MISSION:

			if(!m_AchieveTypeKey_Dayly.Contains(_cAchievementData.m_strConditionType))
				m_AchieveTypeKey_Dayly.Add(_cAchievementData.m_strConditionType);

			break;
			
		case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:

			if(!m_AchieveTypeKey_Challenge.Contains(_cAchievementData.m_strConditionType))
				m_AchieveTypeKey_Challenge.Add(_cAchievementData.m_strConditionType);

			break;
			
		case eACHIEVEMENT_TYPE.ACHIEVEMENT:

			if(!m_AchieveTypeKey_Achievement.Contains(_cAchievementData.m_strConditionType))
				m_AchieveTypeKey_Achievement.Add(_cAchievementData.m_strConditionType);

			break;
		case eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT:
			
			if(!m_AchieveTypeKey_StarObtain.Contains(_cAchievementData.m_strConditionType))
				m_AchieveTypeKey_StarObtain.Add(_cAchievementData.m_strConditionType);
			
			break;
		case eACHIEVEMENT_TYPE.ORDEAL_SEA:
			
			if(!m_AchieveTypeKey_OrdealSea.Contains(_cAchievementData.m_strConditionType))
				m_AchieveTypeKey_OrdealSea.Add(_cAchievementData.m_strConditionType);
			
			break;
		}

		List<AchievementData> list = new List<AchievementData>();

		if (m_dicAchievementList.ContainsKey(_strConditionType))
		{
			// TryGetValue replaces the freshly created list with the stored one, so new entries go
			// into the dictionary's list.
			if (m_dicAchievementList.TryGetValue(_strConditionType, out list))
			{
				AchievementData item = list.Find(delegate(AchievementData _data){
					return _data.m_nUID.Equals(_cAchievementData.m_nUID);
				});	

				if (item == null)
					list.Add(_cAchievementData);
			}
		}
		else
		{
			list.Add(_cAchievementData);
			m_dicAchievementList.Add(_strConditionType, list);
		}
	}

	/// <summary>
	/// Linear scan by UID over every list in the map from getListItemsAll; returns the first match
	/// or null. setAchieveList calls this once per server item, so the cost grows with the total
	/// number of entries.
	/// </summary>
	public AchievementData getAchievementData( int _nUID  )
	{
		Dictionary<string, List<AchievementData>> chkDic = this.getListItemsAll<string, AchievementData>();
		foreach (KeyValuePair<string, List<AchievementData>> item in chkDic) 
		{
			for( int i=0 ; i<item.Value.Count ; ++i)
			{
				if( item.Value[i].m_nUID == _nUID)
					return item.Value[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Gets the achievement key.
	/// </summary>
	/// <returns>The achievement key.</returns>
	/// <param name="_eType">E type.</param>
	/// <param name="_eKeyType">E key type.</param>
	/// <param name="nSubTypeID">N sub type I.</param>
	public string getAchievementKey( eACHIEVEMENT_TYPE _eType, eAchieveKeyType _eKeyType, int nSubTypeID )
	{
		// Builds the same type_detail_subId key that parsingDetailAndKey stores; DAILY_MISSION,
		// COUNT_ACCOUNT and 1 give the enum's integer followed by _COUNT_ACCOUNT_1.
		return string.Format ("{0}_{1}_{2}", (int)_eType, _eKeyType.ToString(), nSubTypeID);
	}

	/// <summary>
	/// Gets the achievement key by UI.
	/// </summary>
	/// <returns>The achievement key by UI.</returns>
	/// <param name="_nUID">N UI d.</param>
	public string getAchievementKeyByUID(int _nUID)
	{		
		// Same UID scan as getAchievementData, but returns the entry's condition key, or null when
		// no entry has that UID.
		Dictionary<string, List<AchievementData>> chkDic = this.getListItemsAll<string, AchievementData>();
		foreach (KeyValuePair<string, List<AchievementData>> item in chkDic) 
		{
			for( int i=0 ; i<item.Value.Count ; ++i)
			{
				if( item.Value[i].m_nUID == _nUID)
					return item.Value[i].m_strConditionType;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Gets the current achievement data.
	/// </summary>
	/// <returns>The current achievement data.</returns>
	/// <param name="_eType">E type.</param>
	/// <param name="_eKeyType">E key type.</param>
	/// <param name="nSubTypeID">N sub type I.</param>
	public AchievementData getCurAchievementData( eACHIEVEMENT_TYPE _eType, eAchieveKeyType _eKeyType, int nSubTypeID  )
	{
		string strKey = string.Format ("{0}_{1}_{2}", (int)_eType, _eKeyType.ToString(), nSubTypeID);
		return getCurAchievementData (strKey);
	}

	/// <summary>
	/// Gets the achieve order number.
	/// 같은 종류 업적을 테이블에서 체크. 성과 순으로 업적 순위 표시/
	/// </summary>
	/// <returns>The achieve order number.</returns>
	/// <param name="strKey">String key.</param>
	private int getAchieveOrderNumber( string strKey )
	{
		// Returns the 1-based rank of the key's current entry among all entries under that key,
		// ordered by ascending UID, or -1 when there is no current entry. For UIDs 30, 10 and 20
		// with current entry 20, the order becomes 10, 20, 30 and the result is 2.
		AchievementData cData = getCurAchievementData (strKey);
		if (cData == null)
			return -1;
		
		if (m_dicAchievementList.TryGetValue (strKey, out bufList))
		{
			// The sort reorders the stored list in place, which changes which entry
			// getCurAchievementData finds first for non-challenge keys.
			bufList.Sort(delegate(AchievementData a, AchievementData b)
			             {
				return a.m_nUID.CompareTo(b.m_nUID);
			});

			for (int i = 0; i < bufList.Count; i++)
			{
				if(bufList[i].m_nUID == cData.m_nUID)
					return (++i);
			}
		}
		return -1;
	}

	/// <summary>
	/// Gets the current achievement data.
	/// </summary>
	/// <returns>The current achievement data.</returns>
	/// <param name="_strKey">String key.</param>
	public AchievementData getCurAchievementData( string _strKey )
	{
		// Chooses the entry shown for a key and skips entries whose level limit is above the
		// account level. For non-challenge types, the first remaining entry in list order is
		// returned. For challenge types, only chain roots without a predecessor are matched, and
		// each root walks forward past completed steps. Returns null when the key is missing or
		// every entry is skipped.
		AchievementData cAchievementData = null;
		UserInfo cUserInfo = UserInfo.getInstance ();

		Dictionary<string, List<AchievementData>> chkDic = this.getListItemsAll<string, AchievementData>();
		foreach (KeyValuePair<string, List<AchievementData>> item in chkDic) {
			if( item.Key != _strKey ) continue;

			for (int i = 0; i < item.Value.Count; i++) {
				// 실패/스킵 조건
				// 1. 해당 업적의 개방 레벨 제한이 두어진 업적일 때.
				// 2. 챌린지 업적인데 선행 업적 조건이 걸려있는 업적일 때. (선행 업적이 완료되지 않았을 때 표시되지 않는다)
				if (item.Value [i].m_nLimitAccountLv > 0 && item.Value [i].m_nLimitAccountLv > cUserInfo.m_cAccountInfo.level)
					continue;

				// 201607 UPDATE. 챌린지 업적 변경.
				// 선행 업적의 완료 UID 가 전부 0 이면, 
				if( item.Value[i].m_eType == eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT )
				{
					// Entries with a predecessor are reached only by walking from their root.
					// Because the loop goes on after a root, a later root in the same list
					// replaces the result of an earlier one.
					if( item.Value[i].m_nPreAchieveUID != 0 )
						continue;

					cAchievementData = item.Value[i];

					// Walk example: root 100 is completed with next 101, 101 is completed with
					// next 102, and 102 is not completed, so the result is 102. If 102 were also
					// completed with next 0, 102 would be returned while completed.
					while ( cAchievementData.m_bIsCompleted )
					{
						if( cAchievementData.m_nNextAchieveUID <= 0) 
							break;
					
						// A next UID that is not in the cache makes the result null for this root.
						cAchievementData = getAchievementData(cAchievementData.m_nNextAchieveUID);
						if (null == cAchievementData)
							break;
					}
				}
				else
				{
					cAchievementData = item.Value [i];
					// Non-challenge keys stop at the first entry that passed the level check.
					break;
				}
			}
		}

		return cAchievementData;
	}

	/// <returns>The achievement key list.</returns>
	/// <param name="_eType">E type.</param>
	public List<string> getAchievementKeyList( eACHIEVEMENT_TYPE _eType)
	{
		// Returns the live per-type list rather than a copy; types without a list give null.
		switch (_eType)
		{
		case eACHIEVEMENT_TYPE.DAILY_MISSION:
			return m_AchieveTypeKey_Dayly;

		case eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT:
			return m_AchieveTypeKey_Challenge;
			
		case eACHIEVEMENT_TYPE.ACHIEVEMENT:
			return m_AchieveTypeKey_Achievement;
		case eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT:
			return m_AchieveTypeKey_StarObtain;
		case eACHIEVEMENT_TYPE.ORDEAL_SEA:
			return m_AchieveTypeKey_OrdealSea;
		}

		return null;
	}

	/// <summary>
	/// Starts at the Unix epoch in the constructor and is compared with server time in
	/// IsNeedRefreshAchievementInfo.
	/// </summary>
	public DateTime m_dtRefreshedDate;

	// 업적 데이터의 변경을 감지하는 리스트.
	private List<AchieveUpdate> m_sAchieveUpdateList = new List<AchieveUpdate>();

	//업적 데이터를 변경할 리스트.
	private Dictionary<string, object> m_dicSendAchieveList = null;

	/// <summary>
	/// Adds the achieve update list.
	/// </summary>
	/// <param name="_eType">E type.</param>
	/// <param name="_eKeyType">E key type.</param>
	/// <param name="nSubTypeID">N sub type I.</param>
	/// <param name="_nCount">N count.</param>
	public void AddAchieveUpdateList( eACHIEVEMENT_TYPE _eType, eAchieveKeyType _eKeyType, int nSubTypeID, int _nCount = 1 )
	{
		// Updates are only queued here, and nothing is sent until AchieveIncrease runs. Entries
		// with an UNKOWN key, a negative sub id, or a count of 0 or less are dropped.
		if (_eKeyType == eAchieveKeyType.UNKOWN)
			return;

		if (nSubTypeID < 0)
			return;

		if (_nCount <= 0)
			return;

		AchieveUpdate update = new AchieveUpdate (_eType, _eKeyType, nSubTypeID, _nCount);

		if (m_sAchieveUpdateList == null) {
			m_sAchieveUpdateList = new List<AchieveUpdate>();
		}

		m_sAchieveUpdateList.Add (update);
	}

	// 쌓인 업적 변경 사항을 전송한다. 정보 갱신이 필요하면 목록을 먼저 다시 받는다.
	public void AchieveIncrease( BaseDelegate.delegateFunc _func = null )
	{
		// With nothing queued, the call returns before storing _func, so that callback never runs.
		if (m_sAchieveUpdateList == null || m_sAchieveUpdateList.Count < 1)
			return;

		// Only one pending callback is held, so a second AchieveIncrease before the reply replaces
		// the first.
		m_Delegate_AfterUpdate = _func;

		// If the stored date is from an earlier day, the list is refetched first and its success
		// handler sends the queued counts. Otherwise they are sent now.
		if (ManagerBase<AchievementManager>.getInstance().IsNeedRefreshAchievementInfo())
		{
			NetworkInstance.Instance.setSuccessDelegate(PacketNames.RESP_ACHIEVE_LIST, RefreshAchieveUI_AfterRecvList);
			NetworkInstance.Instance.sendPacket(PacketNames.RESP_ACHIEVE_LIST);
		}
		else
		{
			AchieveIncreaseSend ();
		}
	}

	/// <summary>
	/// Turns the queue into packet entries. For each queued update, the current entry for its key
	/// is looked up and skipped when it is missing, completed, awaiting a claim or already at its
	/// goal. Counts are not raised locally, so two queued updates for one key both report the same
	/// current count, each with its own increase.
	/// </summary>
	private void AchieveIncreaseSend(params object[] _arglist)
	{
		if (m_sAchieveUpdateList == null || m_sAchieveUpdateList.Count < 1)
			return;

		string strKey = string.Empty;
		AchievementData cAchieveData = null;
		m_SendValueList.Clear ();
		foreach (AchieveUpdate item in m_sAchieveUpdateList) {

			strKey = string.Format("{0}_{1}_{2}", (int)item.m_eAchievementType, item.m_eAchieveKeyType.ToString(), item.m_nSubTypeID);

			cAchieveData = getCurAchievementData(strKey);
			if(cAchieveData == null) continue;

			if (cAchieveData.m_bIsCompleted)
				continue;
			
			// 보상 수락을 기다리고 있는 업적의 카운트는 업데이트 안함. 꺼내기 팝업을 강제 오픈하는 문제 때문이다.
			if( cAchieveData.m_bIsRewardEnable )
				continue;

			if (cAchieveData.m_nConditionCount <= cAchieveData.m_nCount)
				continue;
			
			// 튜토리얼 진행 후 바로 증가하여 달성하는 업적일 때.
			if( m_eACHIEVEMENT_TUTORIAL_LINK_TYPE == eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE
			   && cAchieveData.m_eAchieve_Tutorial_LinkType != eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE )
			{
				// The first linked entry that this batch would complete sets the link type, which
				// then stays until ShowNPCCoroutine resets it. Goal 5, count 3 and increase 2 give
				// 5 <= 5, so the entry's link type is stored; goal 5, count 2 and increase 2 leave
				// NONE.
				m_eACHIEVEMENT_TUTORIAL_LINK_TYPE = ( cAchieveData.m_nConditionCount <= (cAchieveData.m_nCount + item.m_nCount) ) ? cAchieveData.m_eAchieve_Tutorial_LinkType : eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE;
			}
			
			m_dicSendAchieveList = new Dictionary<string, object>();
			m_dicSendAchieveList.Add ( ConstString.PACKET_KEY_ACHIEVE_UID, cAchieveData.m_nUID);
			m_dicSendAchieveList.Add ( ConstString.PACKET_KEY_ACHIEVE_CURRENT_COUNT, cAchieveData.m_nCount);
			m_dicSendAchieveList.Add ( ConstString.PACKET_KEY_ACHIEVE_INCREASE_COUNT, item.m_nCount);
			m_SendValueList.Add(m_dicSendAchieveList);

			// The platform unlock is reported as soon as this increase reaches the goal, before
			// the server replies.
			if(cAchieveData.m_nConditionCount <= cAchieveData.m_nCount + item.m_nCount)
			{
				if(!string.IsNullOrEmpty(cAchieveData.m_strMarketAchieveId))
				{
                    SDKManager.getInstance.ReportAchievementUnlock(cAchieveData.m_strMarketAchieveId);
				}
			}
		}
		
		// The whole queue is cleared, skipped updates included, so those increments are discarded
		// rather than retried.
		m_sAchieveUpdateList.Clear();
		
		// With nothing to send, the stored callback runs at once instead of after a reply.
		if (m_SendValueList.Count <= 0)
		{
			if( m_Delegate_AfterUpdate != null )
			{
				m_Delegate_AfterUpdate();
				m_Delegate_AfterUpdate = null;
			}
			return;
		}

		// The packet goes out through the shared coroutine helper with a 0 delay rather than
		// inline; m_SendValueList is read at that point.
		SingletonTemplate<DontDestroyInstance>.Instance.SetCommonCoroutine(SendAchieveIncrease, 0f);
	}

	// 업적이 증가된 업적 리스트를 증가시킨다.
	private void SendAchieveIncrease(params object[] _arglist)
	{
		// When there is no account, the level stays -1, which is logged but still sent.
		int nlv = -1;
		if(UserInfo.getInstance() != null)
		{
			if(UserInfo.getInstance().m_cAccountInfo != null)
			{
				nlv = UserInfo.getInstance().m_cAccountInfo.level;
			}
		}
		if(nlv < 0)
		{
			Debug.LogError("PLAYER UI LV IS UNDER ZERO!");
		}
		
		// The success handler is set before sending so that RecvAchieveIncrease handles this
		// reply.
		NetworkInstance.Instance.setSuccessDelegate(PacketNames.RESP_ACHIEVE_POST_COUNT_LIST, RecvAchieveIncrease);
		NetworkInstance.Instance.sendPacket(PacketNames.RESP_ACHIEVE_POST_COUNT_LIST, nlv, m_SendValueList);
	}

	/// <summary>
	/// Runs once the server accepts the counts. It calls the AchieveIncrease callback once,
	/// refreshes the open view, and opens the NPC link only for the IMMEDIATELY link type.
	/// </summary>
	private void RecvAchieveIncrease(params object[] _arglist)
	{
		if( m_Delegate_AfterUpdate != null )
		{
			m_Delegate_AfterUpdate();
			m_Delegate_AfterUpdate = null;
		}

		CheckRefreshUI ();

		if(m_eACHIEVEMENT_TUTORIAL_LINK_TYPE == eACHIEVEMENT_TUTORIAL_LINK_TYPE.IMMEDIATELY)
		CheckLinkTutorial ();
	}

	/// <summary>
	/// Only the adventure stage map, through its star-gain popup, and the achievement screen are
	/// refreshed; other screens are left as they are.
	/// </summary>
	private void CheckRefreshUI()
	{
		switch(UI_Manager.Instance.UI_CurInstanceType)
		{
		case eUI_InstanceType.EUI_ADVENTURE_STAGE:
		{
			UIDungeon_WorldMap popup = UI_Manager.Instance.GetUI_Script<UIDungeon_WorldMap>(eUI_InstanceType.EUI_ADVENTURE_STAGE);
			if(popup != null)
			{
				if(popup.m_cStarGainAchievemetPopup != null)
				{
					popup.m_cStarGainAchievemetPopup.RefreshList();
				}
			}
			break;
		}
		case eUI_InstanceType.EUI_ACHIEVEMENT:
			
			UIAchievement cInstance = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);
			if(cInstance != null)
			{
				cInstance.UpdateData(cInstance.m_cAchievementTab.m_eTab);
				cInstance.Sort(cInstance.m_cAchievementTab.m_eTab);
			}
			break;
		}
	}

	// 나의 마지막 동기화 업적과 현재 업적의 리스트를 동기화합니다.
	public void AchieveInit( int _nUID )
	{
		// Sends a reset request for one achievement; RecvAchieveInit handles the reply.
		NetworkInstance.Instance.setSuccessDelegate(PacketNames.RESP_ACHIEVE_INIT, RecvAchieveInit);
		NetworkInstance.Instance.sendPacket(PacketNames.RESP_ACHIEVE_INIT, _nUID);
	}

	/// <summary>
	/// The reply's first argument is the reset UID, and that entry's local count is set to 0 before
	/// the queue is rebuilt. The rebuild skips missing, completed and claimable entries. Unlike
	/// AchieveIncreaseSend, it checks no goal, sets no tutorial link, reports no platform unlock,
	/// and sends at once without registering a success handler.
	/// </summary>
	private void RecvAchieveInit(params object[] _arglist)
	{
		if (_arglist == null)
			return;

		if (_arglist [0] == null)
			return;

		int nUID = int.Parse (_arglist [0].ToString ());
		AchievementData cData = getAchievementData (nUID);
		if (cData == null)
			return;

		cData.m_nCount = 0;

		string strKey = string.Empty;
		m_SendValueList.Clear ();
		foreach (AchieveUpdate item in m_sAchieveUpdateList) {			
			
			strKey = string.Format("{0}_{1}_{2}", (int)item.m_eAchievementType, item.m_eAchieveKeyType.ToString(), item.m_nSubTypeID);
			
			cData = getCurAchievementData(strKey);
			if(cData == null) continue;
			
			if (cData.m_bIsCompleted)
				continue;
			
			// 보상 수락을 기다리고 있는 업적의 카운트는 업데이트 안함. 꺼내기 팝업을 강제 오픈하는 문제 때문이다.
			if( cData.m_bIsRewardEnable )
				continue;

			m_dicSendAchieveList = new Dictionary<string, object>();
			m_dicSendAchieveList.Add ( ConstString.PACKET_KEY_ACHIEVE_UID, cData.m_nUID);
			m_dicSendAchieveList.Add ( ConstString.PACKET_KEY_ACHIEVE_CURRENT_COUNT, cData.m_nCount);
			m_dicSendAchieveList.Add ( ConstString.PACKET_KEY_ACHIEVE_INCREASE_COUNT, item.m_nCount);
			m_SendValueList.Add(m_dicSendAchieveList);
		}

		// The queue is cleared even when every update was skipped.
		m_sAchieveUpdateList.Clear();
		
		if (m_SendValueList.Count > 0)
		{
			int nlv = -1;
			if(UserInfo.getInstance() != null)
			{
				if(UserInfo.getInstance().m_cAccountInfo != null)
				{
					nlv = UserInfo.getInstance().m_cAccountInfo.level;
				}
			}
			if(nlv < 0)
			{
				Debug.LogError("PLAYER UI LV IS UNDER ZERO!");
			}

			NetworkInstance.Instance.sendPacket(PacketNames.RESP_ACHIEVE_POST_COUNT_LIST, nlv, m_SendValueList);
		}
	}

	/// <summary>
	/// Entry of the reward request in flight, read by RecvAchieveReward. A second
	/// RequestAchieveReward before the reply changes which entry gets updated.
	/// </summary>
	[HideInInspector]
	public AchievementData m_cRewardTarget = null;
	/// <summary>
	/// Callback of AchieveIncrease. It runs once, either when there is nothing to send or when the
	/// count reply arrives, and is then cleared.
	/// </summary>
	private BaseDelegate.delegateFunc m_Delegate_AfterUpdate = null;
	/// <summary>
	/// Callback of RequestAchieveReward, run once in RecvAchieveReward and then cleared; a failed
	/// claim never runs it.
	/// </summary>
	private BaseDelegate.delegateFunc m_Delegate = null;
	/// <summary>
	/// Claims the reward for one UID and ignores unknown or already completed entries. Both the
	/// success and failure handlers are registered before the packet goes out.
	/// </summary>
	public void RequestAchieveReward( int _achieveId, BaseDelegate.delegateFunc _func = null )
	{		
		m_cRewardTarget = getAchievementData(_achieveId);
		if (m_cRewardTarget == null)
			return;

		if (m_cRewardTarget.m_bIsCompleted)
			return;
		
		// ============================================================== //
		// 보상이 캐시타입이라면, 총 9999999을 벗어난다면 경고팝업을 띄우고 리턴합니다.
		// ============================================================== //
		// if Cash Type
		if (m_cRewardTarget.m_eRewardType == COMMONTYPE.eREWARDTYPE.CASH)
		{
			// Cash rewards may not push the balance past 9,999,999. With 9,999,600 cash and a 500
			// reward, the total of 10,000,100 is over the cap, so a popup is shown and no request
			// is sent.
			if(m_cRewardTarget.m_nRewardCount + UserInfo.getInstance().m_cAccountInfo.cash > 9999999)
			{
				// Coin 보상을 수령하면 보유 Coin이 9,999,999 을 초과하게 되므로 보상을 받을 수 없습니다.
				UIPopup_Default obj = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, ConstString.ACHIEVE_REWARD_CASH_OVER_MESSAGE, true, string.Empty, true, true, false, ConstString.ACHIEVE_POPUP_BUTTON_TEXT, true);
				return;
			}
		}
		// ============================================================== //

		m_Delegate = _func;
		NetworkInstance.Instance.setSuccessDelegate(PacketNames.RESP_ACHIEVE_REWARD, RecvAchieveReward);
		NetworkInstance.Instance.setFailDelegate(PacketNames.RESP_ACHIEVE_REWARD, RequestListAndRefresh );
		NetworkInstance.Instance.sendPacket(PacketNames.RESP_ACHIEVE_REWARD, m_cRewardTarget.m_nUID);
	}

	/// <summary>
	/// Failure path of a reward claim. It shows the failure popup and refetches the list, whose
	/// handler then queues two account updates and sends them.
	/// </summary>
	public void RequestListAndRefresh(params object[] _arglist)
	{
		UIPopup_Default obj = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, ConstString.ACHIEVE_REWARD_FAIL_MESSAGE, true, string.Empty, true, true, false, ConstString.ACHIEVE_POPUP_BUTTON_TEXT, true);

		NetworkInstance.Instance.setSuccessDelegate(PacketNames.RESP_ACHIEVE_LIST, RefreshAchieveUI_AfterRecvList);
		NetworkInstance.Instance.sendPacket(PacketNames.RESP_ACHIEVE_LIST);
	}

	/// <summary>
	/// Also the success handler when AchieveIncrease finds the day has changed, so these two
	/// account updates are sent along with whatever the caller had queued.
	/// </summary>
	private void RefreshAchieveUI_AfterRecvList( params object[] _arglist )
	{
		AchievementManager.getInstance().AddAchieveUpdateList (eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_ACCOUNT, 1, 1);
		AchievementManager.getInstance().AddAchieveUpdateList (eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.ACCOUNT, 1, 1);
		AchieveIncreaseSend ();
	}

	/// <summary>
	/// Reward reply handler. Items 1 to 3 of _arglist are unboxed as int and item 4 is passed on as
	/// is, so the reply must carry at least five items of those types or the casts throw.
	/// </summary>
	private void RecvAchieveReward(params object[] _arglist)
	{
		if(m_cRewardTarget.m_eType == eACHIEVEMENT_TYPE.DAILY_MISSION)
		{
			// Claiming a daily reward itself counts toward the daily ACHIEVEMENT_COUNT goal.
			AchievementManager.getInstance().AddAchieveUpdateList (eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.ACHIEVEMENT_COUNT, 1, 1);
		}

		// The flags are set before RefreshAfterReward so that this entry no longer counts as
		// claimable for the badge.
		m_cRewardTarget.m_bIsCompleted = true;
		m_cRewardTarget.m_bIsRewardEnable = false;

		RefreshAfterReward (m_cRewardTarget.m_nUID);

		// Flushes the queue, including the daily count queued just above.
		ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

		if (m_Delegate != null) {
			m_Delegate();
			m_Delegate = null;
		}
	
		switch (UI_Manager.Instance.UI_CurInstanceType)
		{
			case eUI_InstanceType.EUI_ACHIEVEMENT :
				UIAchievement cInstance = UI_Manager.Instance.GetUI_Script<UIAchievement>(eUI_InstanceType.EUI_ACHIEVEMENT);
				if(cInstance != null)
				{
					cInstance.OpenRewardPopup(m_cRewardTarget, (int)_arglist[1], (int)_arglist[2], (int)_arglist[3]);
					cInstance.CheckCanReward(m_cRewardTarget.m_eType);

					// 일일업적일 경우 모두받기 버튼이 가능한 탭에 한하여 표시
					cInstance.m_gObjAllRecvBtn.SetActive( cInstance.m_eContainRewardTapType.Contains( m_cRewardTarget.m_eType ) );
				}
				break;

			case eUI_InstanceType.EUI_ADVENTURE_STAGE:
				UIDungeon_WorldMap rInstance = (UI_Manager.Instance.GetUI_Instance(eUI_InstanceType.EUI_ADVENTURE_STAGE)) as UIDungeon_WorldMap;  
				if(rInstance != null)
				{
					UIPopup_StarGainAchievement cPopup = rInstance.m_cStarGainAchievemetPopup;
					if(cPopup != null)
					{
						cPopup.OpenRewardPopup(m_cRewardTarget, (int)_arglist[1], (int)_arglist[2], (int)_arglist[3]);
					}
				}
				break;
			
		case eUI_InstanceType.EUI_ORDEAL_SEA_WORLD:
			UIOrdealSeaWorldUI xInstance = UI_Manager.Instance.GetUI_Script<UIOrdealSeaWorldUI>(eUI_InstanceType.EUI_ORDEAL_SEA_WORLD);
			if(xInstance != null)
			{
				xInstance.m_cOrdealSeaFirstClearRewardInfoPopup.OpenRewardPopup(m_cRewardTarget, (int)_arglist[1], (int)_arglist[2], (int)_arglist[3]);
				xInstance.AfterRewardRefreshSlot(m_cRewardTarget.m_nSubConditionType);
			}
			break;	
		}
		// Logs the claim with the same reply values, whichever screen was open.
		SendLog.SL_Mission( m_cRewardTarget.m_nUID.ToString(), (int)_arglist[1], (int)_arglist[2], (int)_arglist[3], _arglist[4]) ;
	}

	/// <summary>
	/// Refreshs the after reward.
	/// 데일리 업적 보상을 받았을 시, 
	/// </summary>
	/// <param name="nUID">N UI d.</param>
	public void RefreshAfterReward( int nUID )
	{
		// 다른 업적만 산정한다.
		bool bIsExist = false;
		// Recomputes the badge. It is lit if the current entry of any key is claimable and not
		// completed, counting only types other than daily, star-gain and ordeal sea.
		AchievementManager cManager = ManagerBase<AchievementManager>.getInstance ();
		AchievementData cAchievementData = null;
		
		foreach (KeyValuePair<string, List<AchievementData>> item in cManager.m_dicAchievementList)
		{
			// 업적의 보상을 수령할 수 있는 최상부의 업적
			cAchievementData = cManager.getCurAchievementData(item.Key);
			if(cAchievementData == null) 
				continue;

			// 데일리 업적이면 패스한다.
			if(cAchievementData.m_eType == eACHIEVEMENT_TYPE.DAILY_MISSION
				|| cAchievementData.m_eType == eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT
				|| cAchievementData.m_eType == eACHIEVEMENT_TYPE.ORDEAL_SEA
				)
				continue;

			if( cAchievementData.m_bIsCompleted == false  && cAchievementData.m_bIsRewardEnable == true )
			{
				bIsExist = true;
				break;
			}
		}

		UI_Manager.Instance.TopbarMenuBtnRefresh(eBottomMenuItem.BMI_ACHIEVEMENT, bIsExist);
	}

	public void CheckLinkTutorial()
	{
		// Nothing happens when no link type is pending or while a tutorial runs. The link type is
		// kept in that case, so a later call can still show it.
		if( m_eACHIEVEMENT_TUTORIAL_LINK_TYPE == eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE )
			return;

		if( TutorialManager.Instance.ON_TUTORIAL )
			return;

		// ShowNPCCoroutine is deferred through the loading-wait coroutine helper.
		SingletonTemplate<DontDestroyInstance>.Instance.SetWaitingLoadingCoroutine(ShowNPCCoroutine);
	}

	// HINT. 별 그래프를 획득하여, 더 이상의 업적 완료 보상을 받을 수 없을 때.
	public bool bIsMaxStarGain( eAchieveKeyType _eKeyType, int _nChapterIdx, int _nGainStarCount )
	{
		// True when the given star count meets the current entry's goal for that chapter, such as
		// 15 stars against a goal of 15. False when there is no current entry.
		bool bIsMaxStarGain = false;
		
		AchievementData cAchieveData = getCurAchievementData( eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, _eKeyType, _nChapterIdx );
		
		if( cAchieveData != null )
		{
			if(_nGainStarCount >= cAchieveData.m_nConditionCount)
				bIsMaxStarGain = true;
		}
		
		return bIsMaxStarGain;
	}

	public bool IsNeedRefreshAchievementInfo()
	{
		// Needs both a different day of month and an earlier stored date. A stored date of the 3rd
		// at 23:00 against a server time of the 4th at 00:10 gives true; the same day gives false.
		if (m_dtRefreshedDate.Day != SingletonTemplate<DontDestroyInstance>.Instance.ServerTime.Day &&
		   DateTime.Compare(m_dtRefreshedDate, SingletonTemplate<DontDestroyInstance>.Instance.ServerTime) < 0)
		{
			return true;
		}
		return false;
	}

	// HINT. Chapter 의 어느 난이도 및 맵을 마지막으로 StarValue 가 갱신되었는지의 경우와는 상관없이 항상 동기화 처리를 한다.
	// 어짜피 모두 성공 실패와 달성 실패가 걸려있는 건 아니며, Downsync 로 받아와지는 것도 아니므로 CS 패킷 전달 효율을 고려한다.
	public void UpdateStarGainAchievement()
	{
		bool bIsExsistUpdatableStarGainAchievement = false;

		// Checks every opened chapter from 1 up to and including m_nOpenChapterID, and uses the
		// chapter index as the sub id of both star keys.
		for( int i=1 ; i<=UserInfo.getInstance().m_nOpenChapterID ; ++i )
		{
			AchievementData cAchieveData = getCurAchievementData( eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.YELLOW_STAR_COUNT, i );
			if( cAchieveData == null )
			{
				continue;
			}else{
				// Star kind 1 goes with the YELLOW_STAR_COUNT key and kind 2 with
				// RAINBOW_STAR_COUNT.
				int nChapterStarCount = UserInfo.getInstance().getChapterStarCount(i , 1);
				
				if( !cAchieveData.m_bIsCompleted && cAchieveData.m_nCount != nChapterStarCount )
				{
					bIsExsistUpdatableStarGainAchievement = true;
					// The stars the stored count lacks are queued as the increase amount. A stored
					// count above the total gives a negative amount, which AddAchieveUpdateList drops.
					AddAchieveUpdateList( eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.YELLOW_STAR_COUNT, i, nChapterStarCount - cAchieveData.m_nCount );
				} 
				
				cAchieveData = getCurAchievementData( eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.RAINBOW_STAR_COUNT, i );
				nChapterStarCount = UserInfo.getInstance().getChapterStarCount( i, 2 );
				
				// Rainbow stars are capped at the goal first; 12 stars with a goal of 10 become
				// 10, and with a stored count of 7 the queued increase is 3.
				nChapterStarCount = ( nChapterStarCount > cAchieveData.m_nConditionCount ) ? cAchieveData.m_nConditionCount : nChapterStarCount;
				
				if( !cAchieveData.m_bIsCompleted && cAchieveData.m_nCount != nChapterStarCount )
				{
					bIsExsistUpdatableStarGainAchievement = true;
					AddAchieveUpdateList( eACHIEVEMENT_TYPE.STAR_GAIN_ACHIEVEMENT, eAchieveKeyType.RAINBOW_STAR_COUNT, i, nChapterStarCount - cAchieveData.m_nCount );
				}
			}
		}
		
		// A single flush covers all chapters, made only when at least one update was queued.
		if( bIsExsistUpdatableStarGainAchievement )
			ManagerBase<AchievementManager>.getInstance().AchieveIncrease();
	}

	/// <summary>
	/// Opens the NPC talk view with one line and sets GotoAchievement as its finish event. It marks
	/// the link as running and resets the link type, so the talk is not shown again until another
	/// send sets a type.
	/// </summary>
	private void ShowNPCCoroutine(params object[] _arglist)
	{
		m_bAchieveTutorialLinking = true;
		
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_NPC_TALK, false);
		
		UINpcTalk m_cTriggerTalkObj = UI_Manager.Instance.GetUI_Script<UINpcTalk>( eUI_InstanceType.EUI_NPC_TALK );
		if(m_cTriggerTalkObj != null)
		{
			string script = StringsManager.getInstance().getStrings(ConstString.ACHIEVE_LINK_TALK_KEY);
			UINpcTalk.stTalkStep talk = new UINpcTalk.stTalkStep( new UINpcTalk.stTalk( script, eEmotionType.NONE, eEmotionType.NONE ), null, null );
			m_cTriggerTalkObj.AddStepInfo(talk);
			
			m_cTriggerTalkObj.SetNpcEnv( UINpcTalk.eNpcType.ENT_GUIDE , StringsManager.getInstance().getStrings(ConstString.ACHIEVE_LINK_NPC_NAME_KEY));
			m_cTriggerTalkObj.SetFinishEvent(GotoAchievement);
		}

		m_eACHIEVEMENT_TUTORIAL_LINK_TYPE = eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE; //reset type; 
	}

	public void GotoAchievement(params object[] _arglist)
	{
		UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ACHIEVEMENT, false);
	}

	// 보상 타입에 맞는 아이콘 이름.
	public string GetRewardIconName( COMMONTYPE.eREWARDTYPE _type )
	{
		// Reward types not listed here fall through to an empty icon name.
		switch (_type)
		{
		case COMMONTYPE.eREWARDTYPE.UNKNOWN:
			return ConstString.REWARD_ICON_UNKNOWN;
		case COMMONTYPE.eREWARDTYPE.NONE:
			return ConstString.REWARD_ICON_NONE;
		case COMMONTYPE.eREWARDTYPE.GOLD:
			return ConstString.REWARD_ICON_GOLD;
		case COMMONTYPE.eREWARDTYPE.CASH:
			return ConstString.REWARD_ICON_CASH;
		case COMMONTYPE.eREWARDTYPE.ACTION:
			return ConstString.REWARD_ICON_ACTION;
		case COMMONTYPE.eREWARDTYPE.BATTLE:
			return ConstString.REWARD_ICON_BATTLE;
		case COMMONTYPE.eREWARDTYPE.DUNGEON:
			return ConstString.REWARD_ICON_DUNGEON;
		case COMMONTYPE.eREWARDTYPE.COMMUNITY:
			return ConstString.REWARD_ICON_COMMUNITY;
		case COMMONTYPE.eREWARDTYPE.SUMMON_TICKET:
			return ConstString.REWARD_ICON_SUMMON_TICKET;
		}

		return string.Empty;
	}
	
	// 브로드캐스팅으로 받아서 처리할 튜토리얼 관련 구조체.
	[HideInInspector]
	public eACHIEVEMENT_TUTORIAL_LINK_TYPE
		m_eACHIEVEMENT_TUTORIAL_LINK_TYPE = eACHIEVEMENT_TUTORIAL_LINK_TYPE.NONE;

	/// <summary>
	/// Set to true when the linked NPC talk opens in ShowNPCCoroutine.
	/// </summary>
	[HideInInspector]
	public bool
		m_bAchieveTutorialLinking = false;

	[HideInInspector]
	public int nGainStarCount = 0; //별 획득 업적의 경우 별을 얻은 총 량.
}
