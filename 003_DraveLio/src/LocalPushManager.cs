/*
 * Schedules and cancels device local notifications for timed events: a full action bar, free
 * equipment and jewel summons, and finished hero-house jobs. Rows of the Local_PUSH table, parsed
 * into LocalPushInfo by parsingDetailAndKey, give each type its quiet hours and message key.
 * GetLocalPushInfoByType loads these rows on first use and keeps them in its own list, since the
 * base cache is off. SetLocalPush works out the seconds until each event and moves a time inside
 * the quiet hours to their end. It then cancels the type's previous notification and sets a new
 * one, storing the new id in PlayerPrefs. CancelLocalPush cancels every stored id.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;
using UnityEngine;

public class LocalPushManager : ManagerBase<LocalPushManager>
{
	/// <summary>
	/// One Local_PUSH row; the constructor starts with type NONE, zero quiet hours and empty string
	/// keys.
	/// </summary>
	public class LocalPushInfo
	{
		public eLocalPushType m_eType;
		public int m_nNonPushTime;
		public string m_strTitleStringKey;
		public string m_strPushStringKey;
		
		public LocalPushInfo()
		{
			m_eType = eLocalPushType.NONE;
			m_nNonPushTime = 0;
			m_strTitleStringKey = string.Empty;
			m_strPushStringKey = string.Empty;
		}
	}

	public enum eLocalPushType
	{
		NONE = 0,
		MAX_AP = 1,
		EQUIPMENT_SUMMON = 2,
		JEWEL_SUMMON = 3,
		LIMITLESS_TOWER_MAX_AP = 4,
		HERO_HOUSE_COMPLETE_FISHING = 5,
		HERO_HOUSE_COMPLETE_TRAINING = 6,
		HERO_HOUSE_COMPLETE_MINING = 7,
		MAX = 8,
	}

	private static int TYPE_LOCAL_PUSH = 0;
	private static int TYPE_MAX;

	/// <summary>
	/// Filled by GetLocalPushInfoByType and set back to null by clearValues, so the next lookup
	/// reloads it.
	/// </summary>
	private List<LocalPushInfo>		m_LocalPushInfoList;

	public LocalPushManager()
	{

		if( null == this.m_arrTableName )
			this.m_arrTableName = new string[1] { "Local_PUSH" };

		if( null == this.m_arrTableKey )
			this.m_arrTableKey = new string[1] { "UID" };

		m_bUseCache				=	false;
		m_delGetCachedItem		=	null;
		m_delAddCacheItem		=	null;
	
	}

	~LocalPushManager()
	{
		this.clearValues();
	}

	public override void clearValues()
	{
		base.clearValues();

		if( m_LocalPushInfoList != null )
		{
			m_LocalPushInfoList.Clear();
		}

		m_LocalPushInfoList			=	null;
	}

	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0 )
	{
		int nKey	= getIntToString( _cDataRow[this.m_arrTableKey[_nType]].ToString() );

		if( default(T) != null )
			_out = default(T);
		else
			_out = System.Activator.CreateInstance<T>();

		LocalPushInfo cLocalPushInfo		=	_out as LocalPushInfo;
		// m_eType comes from the same UID column as the key, so a row's UID must equal the push
		// type it serves.
		cLocalPushInfo.m_eType = (eLocalPushType)( getIntToString( _cDataRow[ "UID" ].ToString() ) );
		cLocalPushInfo.m_nNonPushTime =  getIntToString(_cDataRow["Non_Push_Time"].ToString());
		cLocalPushInfo.m_strPushStringKey = _cDataRow["PushString"].ToString();

		return nKey;
	}

	private LocalPushInfo GetLocalPushInfoByType(eLocalPushType _ePushType)
	{
		// The list is fetched on first use, or again whenever it is empty, with a select query
		// built from the table name. Each lookup then scans it and returns the first entry whose
		// type matches.
		if ( m_LocalPushInfoList == null || m_LocalPushInfoList.Count <= 0 )
		{
			StringBuilder strQuery = new StringBuilder();

			strQuery.AppendFormat( CQuery.Inst().getQuery( eQueryType.QT_SELECT_BY, eElement.E_UID ), m_arrTableName[0] );

			m_LocalPushInfoList = this.getListItem<LocalPushInfo>( 0, 0, strQuery.ToString() );
		}

		if (m_LocalPushInfoList == null)
		{
			return null;
		}

		for (int i = 0; i < m_LocalPushInfoList.Count; ++i )
		{
			if (m_LocalPushInfoList[i].m_eType == _ePushType)
			{
				return m_LocalPushInfoList[i];
			}
		}

		return null;
	}


	/// <summary>
	/// 로컬푸시 설정
	/// </summary>
	public void SetLocalPush()
	{
		if (SDKManager.PUSH_NOTICE_STATE == false || UserInfo.getInstance() == null )
		{
			return;
		}

		int sec = 0;
		string key = string.Empty;
		LocalPushInfo eLocalPushInfo = null;
		
		// Types run from MAX_AP to HERO_HOUSE_COMPLETE_MINING; a type with no table row ends the
		// whole loop, so later types are not scheduled.
		for (int i = (int)eLocalPushType.MAX_AP; i < (int)eLocalPushType.MAX; i++)
		{
			// sec is reset on each pass because the MAX_AP case adds to it rather than assigning
			// it.
			sec = 0;

			eLocalPushInfo = GetLocalPushInfoByType( (eLocalPushType)i );
			if (eLocalPushInfo == null)
				return;

			// No case handles LIMITLESS_TOWER_MAX_AP, so its sec stays 0 and it is not scheduled
			// here.
			switch ((eLocalPushType)i)
			{
			case eLocalPushType.MAX_AP:
				UserInfo cUserInfo = UserInfo.getInstance();
				if (cUserInfo != null && GlobalVariables.g_nActionPointSec > 0)
				{
					if (cUserInfo.m_cAccountInfo == null || cUserInfo.m_cAccountInfo.actionMax - cUserInfo.m_cAccountInfo.action <= 0)
					{
						continue;
					}

					// 못받은 회복시간
					// 현재 힘에 따라 Max까지 체력 회복되는 시간 체크.
					sec += GlobalVariables.g_nActionPointSec;
					// For example, g_nActionPointSec 120, action 7 and actionMax 10 give 120 + (10
					// - 8) * 360 = 840 seconds; a full bar skips the type.
					sec += (cUserInfo.m_cAccountInfo.actionMax - (cUserInfo.m_cAccountInfo.action + 1)) * 360;
				}
				break;

			case eLocalPushType.EQUIPMENT_SUMMON:
				sec = (int)GetSummonLeftSecond(UIInventoryItemList.eItemListType.ILT_EQUIPMENT);

				break;

			case eLocalPushType.JEWEL_SUMMON:
				sec = (int)GetSummonLeftSecond(UIInventoryItemList.eItemListType.ILT_JEWEL);

				break;

			case eLocalPushType.HERO_HOUSE_COMPLETE_FISHING:
				sec = (int)ManagerBase<HeroHouseManager>.getInstance().GetTrainingRemainTime(eHeroHouseObjectType.FISHERY);

				break;

			case eLocalPushType.HERO_HOUSE_COMPLETE_TRAINING:
				sec = (int)ManagerBase<HeroHouseManager>.getInstance().GetTrainingRemainTime(eHeroHouseObjectType.TRAINING_ROOM);
				break;

			case eLocalPushType.HERO_HOUSE_COMPLETE_MINING:
				sec = (int)ManagerBase<HeroHouseManager>.getInstance().GetTrainingRemainTime(eHeroHouseObjectType.MINIMG);

				break;
			}

			if( sec > 0 )
			{
				// m_nNonPushTime holds the start and end hours as digits, e.g. 2208 gives 22 and
				// 08. Fewer than four digits are padded with leading zeros, so 800 gives 08 and
				// 00.
				int tmpStartHour = int.Parse(eLocalPushInfo.m_nNonPushTime.ToString("D4").Substring(0,2));
				int tmpEndHour = int.Parse(eLocalPushInfo.m_nNonPushTime.ToString("D4").Substring(2,2));

				System.DateTime pushTime = System.DateTime.Now.AddSeconds((double)sec);

				// A start hour above the end hour means the quiet window wraps past midnight. With
				// 22 and 8, a push at hour 23 or 3 falls inside and one at hour 12 does not; equal
				// hours give an empty window.
				bool bNonPushTime = tmpStartHour <= tmpEndHour
					? ( pushTime.Hour >= tmpStartHour && pushTime.Hour < tmpEndHour )
					: ( pushTime.Hour >= tmpStartHour || pushTime.Hour < tmpEndHour );

				if( bNonPushTime )
				{
					System.DateTime emptyTime;

					// The push moves to the end hour. With end 8, a push at 03:xx moves to 08:00
					// the same day and one at 23:xx to 08:00 the next day; sec becomes the seconds
					// from now until then.
					if(pushTime.Hour < tmpEndHour )
					{
						emptyTime = new System.DateTime( pushTime.Year , pushTime.Month , pushTime.Day , tmpEndHour , 0 , 0 );
					}
					else
					{
						System.DateTime tempTime = pushTime.AddDays(1);
						emptyTime = new System.DateTime( tempTime.Year , tempTime.Month , tempTime.Day , tmpEndHour , 0 , 0 );
					}
					System.TimeSpan diffTime = emptyTime - System.DateTime.Now;

					sec = (int)diffTime.TotalSeconds;
				}

				Debug.Log("로컬 푸시  ::  Sec :" + (eLocalPushType)i + " , 시간 : " + System.DateTime.Now.AddSeconds((double)sec));


				// Each type keeps its last notification id in PlayerPrefs, so an earlier notice of
				// that type is cancelled before the new one is set.
				key = string.Format(CQuery.Inst().getHotTimeEvent(), i);
				int nUID = PlayerPrefs.GetInt(key, 0);
				if( nUID != 0 )
				{
					bool bRet = NMPush.CancelLocalNotification( nUID );
				}

				// Types below LIMITLESS_TOWER_MAX_AP pass their own number as the ticker; every
				// later type passes 5.
				int nTicker = i < (int)eLocalPushType.LIMITLESS_TOWER_MAX_AP ? i : ((int)eLocalPushType.LIMITLESS_TOWER_MAX_AP + 1);
				
				Dictionary<string, object> data = new Dictionary<string, object>();

				// The message is the Etc string found by the row's PushString key, and the
				// returned id is saved for the next cancel.
				nUID = NMPush.SetLocalNotification( sec, MultiTypeBaseListManager<StringsManager>.getInstance().getEtcStrings(eLocalPushInfo.m_strPushStringKey), nTicker, string.Empty, data);
				PlayerPrefs.SetInt( key, nUID );
			}
		}
	}


	/// <summary>
	/// 로컬푸시 제거
	/// </summary>
	public void CancelLocalPush()
	{
		string key = string.Empty;

		// Writing 0 back after each cancel leaves SetLocalPush nothing to cancel for that type
		// next time.
		for (int i = (int)eLocalPushType.MAX_AP; i < (int)eLocalPushType.MAX; i++)
		{
			key = string.Format(CQuery.Inst().getHotTimeEvent(), i);
			int nUID = PlayerPrefs.GetInt(key, 0);
			if( nUID != 0 )
			{
				bool bRet = NMPush.CancelLocalNotification( nUID );
				PlayerPrefs.SetInt(key, 0);
			}
		}
	}

	/// <summary>
	/// 소환대나 소환서 남은시간 초 반환
	/// </summary>
	/// <param name="_itemType">소환대 or 소환서</param>
	/// <returns>남은시간 초 반환</returns>
	private float GetSummonLeftSecond(UIInventoryItemList.eItemListType _itemType)
	{
		// Scans summon shop entries of the given item type. For each entry with a free cooldown
		// and a matching record in the user's summon list, it stores on the shop data the cooldown
		// minus the server time elapsed since lastDate. The result is the remaining time of the
		// last such entry still cooling down, or 0.
		if (UserInfo.getInstance().m_cShopSummonList == null)
		{
			return 0;
		}

		float leftSecond = 0;

		UserInfo cUserInfo = UserInfo.getInstance();

		List<ShopDataBase> listShop = ManagerBase<ShopDataManager>.getInstance().getList( 7, UIShop.eShopCategoryType.ESCT_SUMMON, 0 );
		
		if( listShop == null )
		{
			return leftSecond;
		}

		int count = listShop.Count;

		int countSummon = cUserInfo.m_cShopSummonList.Count;

		for (int i = 0; i < count; i++)
		{
			ShopSummonData cShopSummonData = listShop[i] as ShopSummonData;

			if (cShopSummonData == null || cShopSummonData.m_eItemInvenType != _itemType)
			{
				continue;
			}

			//무료 소환시간이 있다면
			if (cShopSummonData.m_lMaxFreeCoolTime > 0)
			{
				switch (_itemType)
				{
				case UIInventoryItemList.eItemListType.ILT_JEWEL:
					// Jewel entries count only when IsClearStage(1, 16) is true, and equipment
					// entries only when IsClearStage(1, 8) is true.
					if (UserInfo.getInstance().IsClearStage( 1, 16) == true)
					{
						for (int j = 0; j < countSummon; j++)
						{
							if (listShop[i].m_nUID == cUserInfo.m_cShopSummonList[j].shopId)
							{
								TimeSpan gap = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime - Common.Util.GetDateTime(cUserInfo.m_cShopSummonList[j].lastDate);
								// For example, a maximum free cooldown of 3600 with 1000 seconds
								// elapsed leaves 2600; a negative value is still stored but is not
								// returned.
								cShopSummonData.m_fLeftCoolTime  = cShopSummonData.m_lMaxFreeCoolTime - (float)gap.TotalSeconds;

								if( cShopSummonData.m_fLeftCoolTime > 0 )
								{
									leftSecond = cShopSummonData.m_fLeftCoolTime;
								}

								break;
							}
						}
					}
					break;
				case UIInventoryItemList.eItemListType.ILT_EQUIPMENT:
					if (UserInfo.getInstance().IsClearStage( 1, 8) == true)
					{
						for (int j = 0; j < countSummon; j++)
						{
							if (listShop[i].m_nUID == cUserInfo.m_cShopSummonList[j].shopId)
							{
								TimeSpan gap = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime - Common.Util.GetDateTime(cUserInfo.m_cShopSummonList[j].lastDate);
								cShopSummonData.m_fLeftCoolTime = cShopSummonData.m_lMaxFreeCoolTime - (float)gap.TotalSeconds;
								
								if( cShopSummonData.m_fLeftCoolTime > 0 )
								{
									leftSecond = cShopSummonData.m_fLeftCoolTime;
								}

								break;
							}
						}
					}
					break;
				}
			}
		}

		return leftSecond;
	}
}
