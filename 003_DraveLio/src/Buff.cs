/*
 * Fills a buff entry from a dictionary. Set parses each recognised key into its field and ignores
 * the rest.
 */
using UnityEngine;
using System.Collections.Generic;

public class Buff : StructureBase
{
	public int	category  = 0;	//종류
	public int	buffType  = 0;	//버프 종류
	public int	value  = 0;	//수치
	public long	curDate  = 0;	//현재시간
	public long	endDate  = 0;	//종료시간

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

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
			case "category":		category = System.Int32.Parse(strValue);		break;
			case "buffType":		buffType = System.Int32.Parse(strValue);		break;
			case "value":			value = System.Int32.Parse(strValue);			break;
			// Both time values use Int64.Parse, so they accept digits beyond the 32-bit range,
			// where the int fields would throw OverflowException.
			case "curDate":			curDate = System.Int64.Parse(strValue);			break;
			case "endDate":			endDate = System.Int64.Parse(strValue);			break;

			}
		}
	}
}
