/*
 * Fills a town buff entry from a dictionary. Set parses type and value as Int32 and time as Int64,
 * and ignores any other key.
 */
using UnityEngine;
using System.Collections.Generic;

public class PersonalTownBuff : StructureBase
{
	public int	type  = 0;	//버프 종류
	public int	value  = 0;	//수치
	public long	time  = 0;	//종료시간

    public override void Set(ref Dictionary<string, object> _dic)
	{
		foreach (KeyValuePair<string, object> kvp in _dic)
		{
			//우선 초기화
			strKey = "";
			strValue = "";

			if (kvp.Key == null)
				continue;
			// Entries with a null value are skipped, so that field keeps its prior value.
			if (kvp.Value == null)
				continue;

			strKey = (string)kvp.Key;
			strValue = kvp.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
			case "type":		type = System.Int32.Parse(strValue);			break;
			case "value":		value = System.Int32.Parse(strValue);			break;
			case "time":		time = System.Int64.Parse(strValue);			break;

			}
		}
	}
}
