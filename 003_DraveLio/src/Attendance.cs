/*
 * Fills an attendance entry from a dictionary. Set matches each key to one of the five fields,
 * parsing numbers with Int32.Parse and keeping getDate as raw text.
 */
using UnityEngine;
using System.Collections.Generic;

public class Attendance : StructureBase
{
	public int	order  = 0;	//순서
	public string	getDate  = null;	//획득일
	public int	isGet  = 0;	//획득여부
	public int	type  = 0;	//종류
	public int	group  = 0;	//그룹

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
			// Every value is reduced to its ToString text before matching, so a boxed number and
			// its string form parse alike.
			strValue = kvp.Value.ToString();

			if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
				continue;

			switch (strKey)
			{
			case "order":		order = System.Int32.Parse(strValue);		break;
			case "getDate":		getDate = strValue;			break;
			case "isGet":		isGet = System.Int32.Parse(strValue);		break;
			case "type":		type = System.Int32.Parse(strValue);		break;
			case "group":		group = System.Int32.Parse(strValue);		break;

			}
		}
	}
}
