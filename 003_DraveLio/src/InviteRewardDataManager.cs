/*
 * Turns invite reward table rows into InviteRewardInfo objects and can keep them in a cache keyed
 * by grade. parsingDetailAndKey reads each row's key column, fills grade, code, count and reward
 * type, and returns the key. It adds the result to the cache only when m_bUseCache is true and
 * m_delAddCacheItem is set. The constructor sets the flag false and both delegates null, so as
 * built the cache dictionary is never created and parsed rows are not cached.
 */
using System.Collections.Generic;
using System.Data;
using UnityEngine;
/// <summary>
/// 초대보상 매니저
/// </summary>
public class InviteRewardDataManager : ManagerBase<InviteRewardDataManager>
{
	public static int TYPE_INVITE_REWARD	= 0;
	/// <summary>
	/// TYPE_MAX bounds the type index; with value 1, only index 0 passes the range checks in the
	/// three methods below.
	/// </summary>
	private static int TYPE_MAX				= 1;
	private Dictionary<int, InviteRewardInfo> m_dicInviteRewardInfo = null;

	/// <summary>
	/// 생성자
	/// </summary>
	public InviteRewardDataManager()
	{
		// Name and key arrays are filled only when null, so arrays set earlier are kept; index 0
		// of each matches TYPE_INVITE_REWARD.
		if (m_arrTableName == null )
			m_arrTableName		= new string[1]	{ In_DATA_TABLE.InviteRewardInfo };
        if (m_arrTableKey == null)
		    m_arrTableKey		= new string[1]	{ In_DATA_TABLE.InviteRewardInfoKey };

		//초대보상
		m_bUseCache				= false;
		m_delGetCachedItem		= null;
		m_delAddCacheItem		= null;
		if (m_bUseCache)
		{
			if(null == m_dicInviteRewardInfo )
				m_dicInviteRewardInfo = new Dictionary<int, InviteRewardInfo>();
		}
	}

	/// <summary>
	/// 소멸자
	/// </summary>
	~InviteRewardDataManager()
	{
		clearValues();
		m_dicInviteRewardInfo = null;
	}

	public override void clearValues()
	{
		base.clearValues();

		//초대보상
		if (null != m_dicInviteRewardInfo)
			m_dicInviteRewardInfo.Clear();
	}
	
	public object getCachedItem(params object[] _arglist)
	{
		if (null == _arglist)					return null;		//InviteRewardDataManager::getCachedItem
		if (null == _arglist[0])				return null;		//InviteRewardDataManager::getCachedItem

		// The type is parsed from its string form, so an int 0 or the string "0" both give 0 and
		// pass, while 1 fails the range check.
		int nType			= int.Parse(_arglist[0].ToString());
		if (nType < 0 || nType >= TYPE_MAX)			return null;		//InviteRewardDataManager::getCachedItem

		int nBoxKey;
		switch (nType)
		{
			case 0://TYPE_INVITE_REWARD
				// A null second argument returns the whole grade-keyed dictionary instead of one
				// entry.
				if( null == _arglist[1] )
					return m_dicInviteRewardInfo;

				nBoxKey		= int.Parse(_arglist[1].ToString());
				if( m_dicInviteRewardInfo.ContainsKey( nBoxKey ) )
					return m_dicInviteRewardInfo[nBoxKey];
				break;
		}
		return null;
	}

	public void addCacheItem(params object[] _arglist)
	{
		if (null == _arglist)					return;		//InviteRewardDataManager::addCacheItem
		if (null == _arglist[0])				return;		//InviteRewardDataManager::addCacheItem
		if (null == _arglist[1])				return;		//InviteRewardDataManager::addCacheItem
		if (null == _arglist[2])				return;		//InviteRewardDataManager::addCacheItem

		int nType			= int.Parse(_arglist[0].ToString());
		int nKey			= int.Parse(_arglist[1].ToString());
		if (nType < 0 || nType >= TYPE_MAX)		return;		//InviteRewardDataManager::addCacheItem

		switch (nType)
		{
			case 0://TYPE_INVITE_REWARD:
			{
				InviteRewardInfo info	= _arglist[2] as InviteRewardInfo;
				// A grade already present is skipped, so the first info added for that grade
				// stays.
				if( false == m_dicInviteRewardInfo.ContainsKey(nKey) && null != info )
					m_dicInviteRewardInfo.Add(nKey, info );
			}
			break;
		}
	}

	/**
		파싱을 함수로 정의해 주세요
		DataInfoManager::addData에서 (K,V)씩 사용할 수 없는 특별한 경우에만 만들어 주세요...
	*/
	public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
	{
		if (_nType < 0 || _nType >= TYPE_MAX)	return null;

		// 자식 Key 를 가져옴
		object	childKey	=	getIntToString(_cDataRow[m_arrTableKey[_nType]].ToString());

		// 파실할 클래스 정의
		_out				=	new T();

		// 파싱 구간
		InviteRewardInfo data = _out as InviteRewardInfo;
		if (null != data)
		{
			// The row key serves as the grade, and the same value is returned to the caller and
			// used as the cache key.
			data.m_nGrade = (int)childKey;
			data.m_nCode = getIntToString(_cDataRow["code"].ToString());
			data.m_nCount = getIntToString(_cDataRow["count"].ToString());
			data.m_eRewardType = (COMMONTYPE.eREWARDTYPE)getIntToString(_cDataRow["rewardType"].ToString());
		}

		// 캐싱처리
		if (null != m_delAddCacheItem && true == m_bUseCache)
			m_delAddCacheItem(_nType, (int)childKey, _out);

		// 키 반환
		return childKey;
	}
}
