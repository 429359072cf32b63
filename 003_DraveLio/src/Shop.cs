/*
 * Defines record classes that each fill their public fields from a string-keyed dictionary through
 * an overridden Set inherited from StructureBase. Each Set walks the entries and skips any null
 * key or value and any value whose text is empty. It keeps the current pair in the inherited
 * strKey and strValue fields, then switches on the key and parses the text into the matching
 * field; unknown keys are ignored. CashBundle builds list entries from numbered keys in the order
 * the dictionary yields them, and OrdealShip fills its ship table info whenever the ship id is
 * assigned.
 */
using System;
using System.Collections.Generic;


public class ShopContinue : StructureBase
{
	// 일일충전 이벤트.
	public long			sequence	;	// 시퀀스
	public string		item		;	// 아이템(일일충전 이벤트는 1235임)
	public long			regDate		;	// 지급 일자

	// Constructor
	public ShopContinue()
	{

	}

	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		// Fields whose key is missing from the dictionary keep their previous values, so calling
		// Set again on the same object overlays the new data rather than replacing it.
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			strKey			= "";
			strValue		= "";

			// Checked before ToString is called, because calling ToString on a null Value would
			// throw.
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();

			// An empty value is skipped instead of parsed, so an empty "item" leaves the old item
			// text in place and an empty number never reaches long.Parse.
			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			// long.Parse throws on text that is not a number or is out of range, which ends the
			// loop early and leaves any later keys unassigned.
			case "sequence":	sequence		= long.Parse(strValue);	break;
			case "item":		item			= strValue;				break;
			case "regDate":		regDate			= long.Parse(strValue);	break;
			}
		}
	}
}

//--------------------------------------------------------------------------------------------------

public class CashBundle : StructureBase
{ 
	/// <summary>
	/// 번들 시퀀스.
	/// </summary>
	public string shopKey;
	
	
	/// <summary>
	/// 하나의 대표 상품에 여러가지 혜택을 구성하기 위한 구조체 .
	/// </summary>
	public struct stBundleInfo
	{
		public int bundleType; // 1.다이야 2.캐릭터 3.하트 
		public int bundleCode; // 해당 value
		public int bundleCount; // 갯수
	}
	
	/// <summary>
	/// Holds one entry for each type, value and count group that Set finishes; it stays null until
	/// Set runs the first time.
	/// </summary>
	public List<stBundleInfo> m_stBundleList;
	
	public CashBundle()
	{
		
	}
	
	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		// The list is created on first use and cleared on every call, so parsing again replaces
		// the bundles rather than appending to them.
		if(m_stBundleList == null)
		{
			m_stBundleList = new List<stBundleInfo>();	
		}
		
		m_stBundleList.Clear();
		
		// stInfo carries over between loop iterations: a type key starts a new entry, a value key
		// fills its code, and a count key completes it and adds it. For example, bundleType1=1,
		// bundleValue1=100, bundleCount1=3 in that order gives one entry {1, 100, 3}. Because
		// stBundleInfo is a struct, Add stores a copy, so the later reassignments do not change
		// entries already in the list.
		stBundleInfo stInfo = new stBundleInfo();
		
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			strKey			= "";
			strValue		= "";
			
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}
			
			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();
			
			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			switch(strKey)
			{
			case "shopKey":
				shopKey = strValue;	
				break;
			// The numeric suffix plays no part in matching; any of the five type keys resets
			// stInfo in the same way, so pairing depends only on the order in which keys arrive.
			case "bundleType1":
			case "bundleType2":
			case "bundleType3":
			case "bundleType4":
			case "bundleType5":	
				stInfo = new stBundleInfo();
				stInfo.bundleType = int.Parse(strValue);
				break;
			
				// type에 받을 숫자는 해당type에서 사용하는 id값
			case "bundleValue1":
			case "bundleValue2":
			case "bundleValue3":
			case "bundleValue4":
			case "bundleValue5":
				stInfo.bundleCode = int.Parse(strValue);
				break;
			
			// Only a count key adds an entry. A type without a following count is never added, and
			// a count that arrives before its type is added with whatever type and code stInfo
			// already holds.
			case "bundleCount1":
			case "bundleCount2":
			case "bundleCount3":
			case "bundleCount4":
			case "bundleCount5":	
				stInfo.bundleCount = int.Parse(strValue);
				m_stBundleList.Add(stInfo);		
				break;
			}
		}
	}
}

//-----------------------------------------------------------------------------------




public class InvitedPid : StructureBase
{
	//친구초대 프로모션 계정info .
	public string	pid			;

	/// <summary>
	/// The same pid, under the name the invite packet reads.
	/// </summary>
	public string	PID			{ get { return pid; } }

	/// <summary>
	/// pid starts as an empty string, so PID returns "" rather than null when the dictionary has no
	/// usable pid entry.
	/// </summary>
	public InvitedPid()
	{
		pid = string.Empty;
	}
	
	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			strKey			= "";
			strValue		= "";
			
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}
			
			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();
			
			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}
			
			switch(strKey)
			{
			case "pid":			pid			= strValue;					break;	
			}
		}
	}
}

//-----------------------------------------------------------------------------------

public class Server : StructureBase
{
	public int			gameDb		;
	public string		name		;
	public int			countCur	;
	public int			countMax	;
	public long			regDate		;

	// Constructor
	public Server()
	{

	}

	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			strKey			= "";
			strValue		= "";

			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			case "gameDb":		gameDb			= int.Parse(strValue);		break;
			// The stored name is the string that StringsManager returns, not the raw text. The raw
			// value is trimmed and every two-character backslash-n sequence is removed before it
			// is used as the lookup key; for example, " SRV_1\n" becomes "SRV_1".
			case "name":		name			= MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(strValue.Trim().Replace("\\n", string.Empty));	break;	// 테이블의 \\n을 null 처리해 주어야 한다.
			case "countCur":	countCur		= int.Parse(strValue);		break;
			case "countMax":	countMax		= int.Parse(strValue);		break;
			case "regDate":		regDate			= long.Parse(strValue);		break;
			}
		}
	}
}

public class LogChat : StructureBase
{
	// 채팅 이전기록
	public long			time		;	
	/// <summary>
	/// msg keeps the raw value text, while time is parsed as a long.
	/// </summary>
	public string		msg		;	

	// Constructor
	public LogChat()
	{

	}

	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			strKey			= "";
			strValue		= "";

			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			case "time":		time			= long.Parse(strValue);		break;
			case "msg":		msg			= strValue;					break;
			}
		}
	}
}
//-----------------------------------------------------------------------------------

public class ItemEquipData : StructureBase
{
	//캐릭터의 별자리 착용 아이템
	public long			sequence	;	
	/// <summary>
	/// Both fields keep their previous values unless the dictionary supplies them; sequence is
	/// parsed as a long and characterCode as an int.
	/// </summary>
	public int			characterCode;	
	
	// Constructor
	public ItemEquipData()
	{

	}

	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			strKey			= "";
			strValue		= "";

			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			case "sequence":		sequence		= long.Parse(strValue);		break;
			case "characterCode":	characterCode	= int.Parse(strValue);		break;
			}
		}
	}
}

//-----------------------------------------------------------------------------------

public class RecentlyData : StructureBase
{
	// 최근 도전 스테이지 정보.
	public int		recentlyStage		;	// 최근 도전 스테이지
	public int		recentlyResult		;	// 최근 도전 스테이지 결과
	public int		charging			;	// 충전소 진입 여부 (0:beforeCharging, 1: charging, 2: alreadyCharging)

	// Constructor
	public RecentlyData()
	{

	}

	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		// Unlike the classes above, strKey and strValue are not reset at the start of each pass.
		// They are always assigned before they are read, so the result is the same.
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey			= _stJson.Key;
			strValue		= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			case "recentlyStage":			recentlyStage			= int.Parse(strValue);				break;
			case "recentlyResult":			recentlyResult			= int.Parse(strValue);				break;
			case "charging":			charging			= int.Parse(strValue);				break;
			}
		}
	}
}

//-----------------------------------------------------------------------------------

public class SettingValueTable : StructureBase
{
	/// <summary>
	/// These initializers are the defaults that remain when the table has no entry for a field; for
	/// example, baseArenaCount stays 3 unless "baseArenaCount" is present.
	/// </summary>
	public int			baseInvenSlot					= 0;		// 아이템 가방의 초기 크기.
	public int			soulInvenSlot					= 0;		// 영혼석 가방의 초기 크기

	public int			ordealInitDay					= 0;		// 시련의 바다 최초 실행일
	public int			baseArenaCount					= 3;		// 상급 던전의 초기 도전 횟수
	public int			maxArenaCashCount				= 0;		// 상급 던전의 마지막 도전 횟수
	public int			baseArenaCash					= 10;		// 상급 던전의 뽑기 비용
	public int			baseBattleCount					= 3;		// 하급 던전의 초기 도전 횟수
	public int			maxBattleCashCount				= 0;		// 하급 던전의 마지막 도전 횟수
	public int			baseBattleCash					= 10;		// 하급 던전의 뽑기 비용
	public int			baseDungeonCount				= 3;		// 영혼석 던전의 초기 도전 횟수
	public int			maxDungeonCashCount				= 0;		// 영혼석 던전의 마지막 도전 횟수
	public int			baseDungeonCash1				= 5;		// 영혼석 던전 1회차 뽑기 비용
	public int			baseDungeonCash2				= 10;		// 영혼석 던전 2회차 뽑기 비용
	public int			baseDungeonCash3				= 25;		// 영혼석 던전 3회차 뽑기 비용
	public int			baseDungeonCash4				= 25;		// 영혼석 던전 4회차 부터 뽑기 비용
	public int			baseSummonStageCash				= 5;		// 소환 스페셜 스테이지 뽑기 비용
	public int			maxSummonStageCashCount			= 0;		// 소환 스페셜 스테이지 마지막 뽑기 가능 횟수
	public int			baseBossStageCash				= 5;		// 보스 스페셜 스테이지 뽑기 비용
	public int			maxBossStageCashCount			= 0;		// 보스 스페셜 스테이지 마지막 뽑기 가능 횟수
	
	public int			baseDefenseCount				= 3;		// 방어덱 최대 횟수

	public int			introView						= 1;		// 유저 데이터 초기 셋팅 시, 인트로를 돌지 않았을 경우,

	public int			lastChapter						= 0;		// 마지막으로 클리어한 챕터
	
	
	// Constructor
	public SettingValueTable()
	{
	}
	
	/// <summary>
	/// Every field declared above has a case whose key is spelled exactly like the field, so adding
	/// a field means adding both the declaration and the matching case.
	/// </summary>
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey				= _stJson.Key;
			strValue			= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			case "baseInvenSlot":				baseInvenSlot			= int.Parse(strValue);		break;
			case "soulInvenSlot":				soulInvenSlot			= int.Parse(strValue);		break;
			
			case "ordealInitDay":				ordealInitDay			= int.Parse(strValue);		break;
			case "baseArenaCount":				baseArenaCount			= int.Parse(strValue);		break;
			case "baseArenaCash":				baseArenaCash			= int.Parse(strValue);		break;
			case "baseBattleCount":				baseBattleCount			= int.Parse(strValue);		break;
			case "baseBattleCash":				baseBattleCash			= int.Parse(strValue);		break; 
			case "baseDungeonCount":			baseDungeonCount		= int.Parse(strValue);		break;
			case "baseDungeonCash1":			baseDungeonCash1		= int.Parse(strValue);		break;     
			case "baseDungeonCash2":			baseDungeonCash2		= int.Parse(strValue);		break;      
			case "baseDungeonCash3":			baseDungeonCash3		= int.Parse(strValue);		break;     
			case "baseDungeonCash4":			baseDungeonCash4		= int.Parse(strValue);		break;       
			case "baseSummonStageCash":			baseSummonStageCash		= int.Parse(strValue);		break;       
			case "baseBossStageCash":			baseBossStageCash		= int.Parse(strValue);		break;       
			case "baseDefenseCount":			baseDefenseCount		= int.Parse(strValue);		break;     
			case "lastChapter":					lastChapter				= int.Parse(strValue);		break;
			
			case "maxArenaCashCount":			maxArenaCashCount		= int.Parse(strValue);		break;
			case "maxBattleCashCount":			maxBattleCashCount		= int.Parse(strValue);		break;
			case "maxDungeonCashCount":			maxDungeonCashCount		= int.Parse(strValue);		break;
			case "maxSummonStageCashCount":		maxSummonStageCashCount	= int.Parse(strValue);		break;
			case "maxBossStageCashCount":		maxBossStageCashCount	= int.Parse(strValue);		break;

			case "introView":					introView				= int.Parse(strValue);			break;		
			}
		}
	}
}

//-----------------------------------------------------------------------------------

public class AccountFormation : StructureBase
{
	/// <summary>
	/// 계정의 덱.
	/// </summary>
	public int[]			lFormations					;
	public int				formationOwner				;

	// Constructor
	public AccountFormation()
	{
		// Init runs in the constructor so that Set can write array slots directly without checking
		// the array for null.
		Init();
	}

	public void Init()
	{
		// Calling Init again replaces the array with a new one of four zeros and discards any
		// formation values set earlier.
		lFormations			= new int[4];
		for(int i=0; i<lFormations.Length; ++i)
		{
			lFormations[i]	= 0;
		}
	}

	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey		= _stJson.Key;
			strValue	= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			// Each key fN writes slot N-1; for example, "f3" with value "12" sets lFormations[2]
			// to 12. Slots whose key is absent stay at 0.
			case "f1":			this.lFormations[0]	= int.Parse(strValue);				break;
			case "f2":			this.lFormations[1]	= int.Parse(strValue);				break;
			case "f3":			this.lFormations[2]	= int.Parse(strValue);				break;
			case "f4":			this.lFormations[3]	= int.Parse(strValue);				break;
			case "formationOwner":	this.formationOwner	= int.Parse(strValue);				break;
			}
		}
	}
}


public class OrdealShip : StructureBase
{
	public long				userSeq		;	// 문서 키
	public int				gameDb		;
	
	private int				shipId		;		// 배 ID
	/// <summary>
	/// Assigning through this property also looks up m_cOrdealShipInfo in the ship group of the
	/// ordeal sea table. Writing shipId directly would skip that lookup and leave the info stale.
	/// </summary>
	public int				m_nShipId
	{
		get { return shipId; }
		set
		{
			shipId = value;
			m_cOrdealShipInfo = OrdealSeaTableManager.getInstance().getItem<OrdealShipInfo>( (int)OrdealSeaTableManager.eORDEAL_SEA_TABLE_GROUP.OST_SHIP, shipId);
		}
	}
	public int				sailPoint	;		// 항해 포인트
	public int				remainSailSec	;
	/// <summary>
	/// regDate is kept as raw text here, unlike the long regDate fields of the other classes.
	/// </summary>
	public string			regDate		;
	
	public OrdealShipInfo 	m_cOrdealShipInfo ;	// 파일이 조회한 정보 

	// Constructor
	public OrdealShip()
	{
	}
	
	// Setting
	public override void	Set(ref Dictionary<string, object> _dic)
	{
		foreach(KeyValuePair<string, object> _stJson in _dic)
		{
			if(_stJson.Key == null || _stJson.Value == null)
			{
				continue;
			}

			strKey		= _stJson.Key;
			strValue	= _stJson.Value.ToString();

			if(strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
			{
				continue;
			}

			switch(strKey)
			{
			case "userSeq":				userSeq			= long.Parse(strValue);		break;
			case "gameDb":				gameDb			= int.Parse(strValue);		break;
			// The ship id goes through the m_nShipId property, so the table lookup happens during
			// Set as soon as the "shipId" key is read.
			case "shipId":				m_nShipId		= int.Parse(strValue);		break;
			case "sailPoint":			sailPoint		= int.Parse(strValue);		break;
			case "remainSailSec":		remainSailSec	= int.Parse(strValue);		break;
			case "regDate":				regDate			= strValue;					break;
			}
		}
	}
}
