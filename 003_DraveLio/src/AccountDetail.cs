/*
 * Copies key/value data into the account fields declared here and in AccountBase. Set walks each
 * entry once, turns its value into text, and routes it by exact key to one field, either parsing a
 * number or keeping the text as is. Keys with no matching case are ignored. Fields whose keys are
 * absent keep their current values, so a later call to Set only overwrites what the new dictionary
 * carries.
 */
using UnityEngine;
using System.Collections.Generic;

public class AccountDetail : AccountBase
{
	public int	friendCount  = 0;	//친구 수
	public int	friendRequestCount  = 0;	//친구 요청 수
	public int	newMailCount  = 0;	//새로운 우편물 수

	/// <summary>
	/// 포메이션
	/// </summary>
    public int[] formation = new int[4];

    /// <summary>
    /// A parse failure, such as "12.5" or "abc" under a numeric key, throws out of the loop.
    /// Entries already visited stay assigned and the rest are left untouched.
    /// </summary>
    public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			//우선 초기화
			strKey = "";
			strValue = "";

			if (kvp.Key == null)
				continue;
			if (kvp.Value == null)
				continue;

			strKey = (string)kvp.Key;
			strValue = kvp.Value.ToString();

			// Values whose text is empty are skipped, so empty text never reaches Parse and the
			// field keeps its prior value.
			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
			case "userSeq": 	userSeq = System.Int32.Parse(strValue);			break;
			case "gameDb": 		gameDb = System.Int32.Parse(strValue);			break;
			case "nickName": 	nickName = strValue;							break;
			case "level": 		level = System.Int32.Parse(strValue);			break;
			case "exp": 		exp = System.Int64.Parse(strValue);				break;
			case "gold": 		gold = System.Int32.Parse(strValue);			break;
			case "cash": 		cash = System.Int32.Parse(strValue);			break;
			case "action": 		action = System.Int32.Parse(strValue);			break;
			case "actionMax": 	actionMax = System.Int32.Parse(strValue);		break;
			case "battle": 		battle = System.Int32.Parse(strValue);			break;
			case "dungeon": 	dungeon = System.Int32.Parse(strValue);			break;
			case "representChar": 		representChar = System.Int32.Parse(strValue);			break;
			case "representAvatar": 	representAvatar = System.Int32.Parse(strValue);			break;
			// These two slot values are parsed as 16-bit, so text outside -32768 to 32767 throws
			// OverflowException.
			case "invenSlot": 	invenSlot = System.Int16.Parse(strValue);		break;
			case "soulSlot": 	soulSlot = System.Int16.Parse(strValue);		break;
			case "actionRemainSec":		actionRemainSec = System.Int32.Parse(strValue);		break;
			case "guildSeq": 	guildSeq = System.Int32.Parse(strValue);		break;
			case "guildMark": 	guildMark = System.Int32.Parse(strValue);		break;
			case "friendCount": 	friendCount = System.Int32.Parse(strValue);				break;
			case "friendRequestCount": 	friendRequestCount = System.Int32.Parse(strValue);		break;
			case "newMailCount": 	newMailCount = System.Int32.Parse(strValue);			break;
			case "formation": 	formation[0] = System.Int32.Parse(strValue);		break;
            case "formation1": formation[1] = System.Int32.Parse(strValue); break;
            case "formation2": formation[2] = System.Int32.Parse(strValue); break;
            case "formation3": formation[3] = System.Int32.Parse(strValue); break;
            case "fixedChargeLimit": 	fixedChargeLimit = strValue;			break;
			case "fixedChargeGet": 	fixedChargeGet = strValue;			break;
			case "fixedChargeFlag":		fixedChargeFlag = System.Int32.Parse(strValue);		break;
			case "growthDate": 	growthDate = strValue;			break;
			case "growthStep":		growthStep = System.Int32.Parse(strValue);		break;
			case "growthLevel":		growthLevel = System.Int32.Parse(strValue);		break;
			case "vipPointAcc":		vipPointAcc = System.Int32.Parse(strValue);		break;
			case "admission":		admission = System.Int32.Parse(strValue);		break;

			}
		}
	}
}
