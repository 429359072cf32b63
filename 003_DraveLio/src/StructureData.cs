/*
 * Each class here takes one server record, given as a dictionary from string keys to objects, and
 * copies the values it recognises into public fields. Every Set pass turns each value into a
 * string, skips pairs whose key or value is null or whose text is empty, and matches the key
 * against the STRUCTURE constants. It then parses the text into an int, long or float field. Keys
 * that match nothing are ignored, and fields whose key is missing keep their earlier values.
 * ShopLimitTable is the one exception to this one-key-one-field pattern: it builds list entries
 * from several keys, and ShopContinueData hands its bundle list to PacketStructures.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Shop Summon Structure
/// </summary>
public class ShopSummon : StructureBase
{
	public int shopId = 0;           // 소환상점 ID
	public long lastDate = 0;        // 소환상점 최종갱신 날짜
	public int remainSec = 0;        // 소환상점 앞으로 남은 시간

	/// <summary>
	/// Reads every pair once and overwrites only the matched field, so calling Set again with a
	/// partial dictionary updates just those fields and leaves the rest as they were.
	/// </summary>
	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			// Both members are reset at the start of each pass, so after a skipped pair they hold
			// empty text rather than the previous pair's key and value.
			strKey = strValue = System.String.Empty;
			if (kvp.Key == null || kvp.Value == null)
				continue;

			strKey = kvp.Key;
			strValue = kvp.Value.ToString();

			// An empty value text is dropped here instead of reaching int.Parse, which would throw
			// FormatException on it, and the field keeps its current value.
			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
				// int.Parse accepts whole-number text only: a boxed 42 becomes "42" and then 42,
				// but "4.2" or "3000000000" throws, and the exception ends the whole loop.
				case STRUCTURE.SHOP_SUMMON.SHOPID:			shopId = int.Parse(strValue);					break;
				case STRUCTURE.SHOP_SUMMON.LASTDATE:		lastDate = long.Parse(strValue);				break;
				case STRUCTURE.SHOP_SUMMON.REMAINSEC:		remainSec = int.Parse(strValue);				break;
			}
		}
	}
}

/// <summary>
/// Action Shop
/// </summary>
public class ShopAction : StructureBase 
{
	public int shopId = 0;	// 액션상점 ID
	public long lastDate = 0;	// 액션상점 최종 갱신일

	/// <summary>
	/// Works exactly like the summon shop's Set, but it knows only the ID and last-date keys, so
	/// any remaining-seconds key is ignored.
	/// </summary>
	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			strKey = strValue = System.String.Empty;
			if (kvp.Key == null || kvp.Value == null)
				continue;

			strKey = kvp.Key;
			strValue = kvp.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
				case STRUCTURE.SHOP_ACTION.SHOPID:		shopId = int.Parse(strValue);				break;
				case STRUCTURE.SHOP_ACTION.LASTDATE:	lastDate = long.Parse(strValue);			break;
			}
		}
	}
}

/// <summary>
/// 구글 소모성 아이템 트랜잭션 Structure
/// </summary>
public class ConsumeTransaction : StructureBase
{
	public int result = 0;              // 결과(0: 성공, >0 에러코드)
	public string transactionId = null; // 트랜잭션 Id

	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			strKey = strValue = System.String.Empty;
			if (kvp.Key == null || kvp.Value == null)
				continue;

			strKey = kvp.Key;
			strValue = kvp.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
				case STRUCTURE.CONSUME_TRANSACTION.RESULT: result = int.Parse(strValue);		break;
				// The ID is stored as the value's ToString text with no parsing, so this case
				// cannot throw. A non-string value is kept in its ToString form.
				case STRUCTURE.CONSUME_TRANSACTION.TRANSACTIONID: transactionId = strValue;		break;
			}
		}
	}
}

/// <summary>
/// Arena Structure
/// </summary>
public class ArenaInfo : StructureBase
{
    public long userSeq = 0;           // 유저 시퀀스 넘버
    public int successive = 0;         // 연승연패
    public int rateWin = 0;            // 승률
    public int rateLose = 0;           // 패률
    public int reward = 0;             // 미수령한 보상 

    /// <summary>
    /// The user sequence is parsed as a long, and the four counters are parsed as int. If a pair
    /// throws partway through, the fields set before it keep their new values.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = strValue = System.String.Empty;
            if (kvp.Key == null || kvp.Value == null)
                continue;

            strKey = kvp.Key;
            strValue = kvp.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                // Using long.Parse lets "5000000000" fit, which would overflow int.Parse.
                case STRUCTURE.ARENA_INFO.USERSEQ: userSeq = long.Parse(strValue); break;
                case STRUCTURE.ARENA_INFO.SUCCESSIVE: successive = int.Parse(strValue); break;
                case STRUCTURE.ARENA_INFO.RATEWIN: rateWin = int.Parse(strValue); break;
                case STRUCTURE.ARENA_INFO.RATELOSE: rateLose = int.Parse(strValue); break;
                case STRUCTURE.ARENA_INFO.REWARD: reward = int.Parse(strValue); break;
            }
        }
    }
}

public class ArenaScore : StructureBase
{
    public int score = 0;      // 아레나 스코어
    public long userSeq = 0;   // 유저 시퀀스 넘버

    /// <summary>
    /// This Set fills just the score and the user sequence. The same parsing rules apply, so a
    /// non-numeric score text throws FormatException.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = strValue = System.String.Empty;
            if (kvp.Key == null || kvp.Value == null)
                continue;

            strKey = kvp.Key;
            strValue = kvp.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case STRUCTURE.ARENA_SCORE.SCORE: score = int.Parse(strValue); break;
                case STRUCTURE.ARENA_SCORE.USERSEQ: userSeq = long.Parse(strValue); break;
            }
        }
    }
}

public class RankSeason : StructureBase
{
    public int season = 0;           // 시즌번호
    public long startDate = 0;       // 시즌 시작일시
    public long endDate = 0;         // 시즌 종료일시

    /// <summary>
    /// Both season dates are read as long. Set does not check that the end date comes after the
    /// start date.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = strValue = System.String.Empty;
            if (kvp.Key == null || kvp.Value == null)
                continue;

            strKey = kvp.Key;
            strValue = kvp.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case STRUCTURE.RANK_SEASON.SEASON: season = int.Parse(strValue); break;
                case STRUCTURE.RANK_SEASON.STARTDATE: startDate = long.Parse(strValue); break;
                case STRUCTURE.RANK_SEASON.ENDDATE: endDate = long.Parse(strValue); break;
            }
        }
    }
}

public class Ranking : StructureBase
{
    public int score = 0;                  // 스코어
    public int rank = 0;                  // 랭킹
    public int rankRate = 0;              // 순위 상승/하락 폭
    public float rankPercent = 0;       // 백분위 순위
    public int rewardFlag = 0;          // 수령한 보상 ( 0: 이전 보상 미수령, 1: 이전보상 수령 ) 
    public int rateWin = 0;               // 승률( 100단위 )
    public int rateLose = 0;              // 패률( 100단위 )
    public int successive = 0;            // 연승

    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = strValue = System.String.Empty;
            if (kvp.Key == null || kvp.Value == null)
                continue;

            strKey = kvp.Key;
            strValue = kvp.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case STRUCTURE.RANKING.SCORE: score = int.Parse(strValue); break;
                case STRUCTURE.RANKING.RANK: rank = int.Parse(strValue); break;
                case STRUCTURE.RANKING.RANK_RATE: rankRate = int.Parse(strValue); break;
                // float.Parse uses the current culture's decimal separator, so "12.5" reads as
                // 12.5 only where '.' is that separator.
                case STRUCTURE.RANKING.RANK_PERCENT: rankPercent = float.Parse(strValue); break;
                case STRUCTURE.RANKING.REWARDFLAG: rewardFlag = int.Parse(strValue); break;
                case STRUCTURE.RANKING.RATEWIN: rateWin = int.Parse(strValue); break;
                case STRUCTURE.RANKING.RATELOSE: rateLose = int.Parse(strValue); break;
                case STRUCTURE.RANKING.SUCCESSIVE: successive = int.Parse(strValue); break;
            }
        }
    }
}

/// <summary>
/// Same flow as Ranking, with the server number kept in gameDb as a plain int.
/// </summary>
public class RankingHonor : StructureBase
{
    public int rank = 0;               // 순위
    public long userSeq = 0;           // 유저 시퀀스 넘버
    public int gameDb = 0;             // 유저 서버 번호
    public int score = 0;               // 스코어

    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = strValue = System.String.Empty;
            if (kvp.Key == null || kvp.Value == null)
                continue;

            strKey = kvp.Key;
            strValue = kvp.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case STRUCTURE.RANKING_HONOR.RANK: rank = int.Parse(strValue); break;
                case STRUCTURE.RANKING_HONOR.USERSEQ: userSeq = long.Parse(strValue); break;
                case STRUCTURE.RANKING_HONOR.GAMEDB: gameDb = int.Parse(strValue); break;
                case STRUCTURE.RANKING_HONOR.SCORE: score = int.Parse(strValue); break;
            }
        }
    }
}

/// <summary>
/// This class has no Set and does not derive from StructureBase. Its season and ranking parts stay
/// null until a caller assigns them.
/// </summary>
public class MyArenaInfo
{
    public RankSeason season = null;  // 시즌
    public Ranking ranking = null;    // 나의 아레나 랭킹 정보
    public int entryCount = 0;        // 참여 인원
    public int myRank = 0;            // 나의 등수
    public int score = 0;              // 명예 점수
    public int successive = 0;        // 연승 수
    public int rateWin = 0;           // 승률
    public int rateLose = 0;          // 패률
}

public class ShopLimitTable : StructureBase
{
	/// <summary>
	/// Being a struct, each entry is copied by value when it is added to the list.
	/// </summary>
	public struct stItemChartInfo
	{
		public int itemCode;
        public int costType;
        public int costCount;
	}

	public int                         sequence;
    public List<stItemChartInfo>	   m_stItemChartList;

    public long startDate = 0;               // 리미트 상점 시작일시
    public long endDate = 0;                 // 리미트 상점 종료일시

	public override void Set(ref Dictionary<string, object> _dic)
	{
		// The list is created on first use and cleared on every call, so each Set replaces the
		// previous items instead of adding to them.
		if (m_stItemChartList == null)
			m_stItemChartList = new List<stItemChartInfo>();

		m_stItemChartList.Clear();

		// This one value carries item code and cost type across loop passes until a cost-count key
		// completes it.
		stItemChartInfo tmInfo = new stItemChartInfo();

		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			strKey = strValue = System.String.Empty;
			if (kvp.Key == null || kvp.Value == null)
				continue;

			strKey = kvp.Key;
			strValue = kvp.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
				case STRUCTURE.LIMITSHOP.SEQUENCE:      sequence = int.Parse(strValue);             break;
                case STRUCTURE.LIMITSHOP.LISTITEMCODE:
					// A fresh struct resets costType and costCount to zero before the new item
					// code is stored.
					tmInfo = new stItemChartInfo();
					tmInfo.itemCode = int.Parse(strValue);  
					break;
				case STRUCTURE.LIMITSHOP.LISTCOSTTYPE: tmInfo.costType = int.Parse(strValue);       break;
                case STRUCTURE.LIMITSHOP.LISTCOSTCOUNT:
					tmInfo.costCount = int.Parse(strValue);
					// The entry is appended only here, so it needs the item code and cost type to
					// have come earlier in the enumeration. For example, code 7 then type 1 then
					// count 300 gives {7, 1, 300}. A dictionary holds each key once, so one Set
					// call adds at most one entry.
					m_stItemChartList.Add(tmInfo);
					break;
                case STRUCTURE.LIMITSHOP.STARTDATE: startDate = long.Parse(strValue); break;
                case STRUCTURE.LIMITSHOP.ENDDATE: endDate = long.Parse(strValue); break;
			}
		}
	}
}

public class ShopLimit : StructureBase
{
	public long                sequence;        //tb_shop_limit 에 저장된 시퀀스번호
	public int                 item;            //사용자가 구입한 아이템번호 S_ITEM.IC
	public long                regDate;         //구입 날짜

	public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			strKey = strValue = System.String.Empty;
			if (kvp.Key == null || kvp.Value == null)
				continue;

			strKey = kvp.Key;
			strValue = kvp.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
				// Here the sequence is parsed as a long, while ShopLimitTable parses its sequence
				// as an int.
				case STRUCTURE.LIMIT_USER_DATA.SEQUENCE:      sequence = long.Parse(strValue);		break;
                case STRUCTURE.LIMIT_USER_DATA.ITEM:          item = int.Parse(strValue);			break;
                case STRUCTURE.LIMIT_USER_DATA.REGDATE:       regDate = long.Parse(strValue);		break;
			}
		}
	}
}

public class ShopContinueData : StructureBase
{
    public long sequence = 0;              // tb_shop_continue 디비에 저장된 시퀀스 번호 
    public int type = 0;                   // 연속결제 상점의 상점 번호 
    public long startDate = 0;             // 이벤트 시작일시
    public long endDate = 0;               // 이벤트 종료일시
    /// <summary>
    /// Stays null until a bundle-list key with a non-empty value is seen.
    /// </summary>
    public List<CashBundle> bundleList = null;	// 캐쉬번들 리스트

    public override void Set(ref Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> kvp in _dic)
        {
            strKey = strValue = System.String.Empty;
            if (kvp.Key == null || kvp.Value == null)
                continue;

            strKey = kvp.Key;
            strValue = kvp.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case STRUCTURE.CONTINUE_SHOP.SEQUENCE: sequence = long.Parse(strValue); break;
                case STRUCTURE.CONTINUE_SHOP.TYPE: type = int.Parse(strValue); break;
                case STRUCTURE.CONTINUE_SHOP.STARTDATE: startDate = long.Parse(strValue); break;
                case STRUCTURE.CONTINUE_SHOP.ENDDATE: endDate = long.Parse(strValue); break;
                case STRUCTURE.CONTINUE_SHOP.BUNDLELIST:
					{
						// The raw object is copied into a local because getObjectListType takes it
						// by ref, and a property such as kvp.Value cannot be passed by ref. The
						// raw value is used because the list needs the original object, not its
						// ToString text.
						object tmValue = kvp.Value;
						bundleList = PacketStructures.getObjectListType<CashBundle>(ref tmValue);
					}
                    break;
            }
        }
    }
}
