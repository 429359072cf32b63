/*
 * Fills a stage progress record from a dictionary. Set matches keys to the int fields of the same
 * name, in any order, and parses each with Int32.Parse. That parse accepts a leading sign and
 * surrounding whitespace but not decimals.
 */
using UnityEngine;
using System.Collections.Generic;

public class Stage : StructureBase
{
	public int	chapter  = 0;	//챕터
	public int	stage  = 0;	//스테이지
	public int	difficulty  = 0;	//난이도
	public int	elapseSec  = 0;	//경과시간
	public int	rank  = 0;	//획득등급
	public int	status  = 0;	//진행상황
	public int	joinCount  = 0;	//시도회수
	public int	sortNumber  = 0;	//표시정렬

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

			// Matching is case-sensitive, so a key such as "Chapter" falls through and is ignored.
			switch (strKey)
			{
			case "chapter":		chapter = System.Int32.Parse(strValue);			break;
			case "stage":		stage = System.Int32.Parse(strValue);			break;
			case "difficulty":	difficulty = System.Int32.Parse(strValue);		break;
			case "rank":		rank = System.Int32.Parse(strValue);			break;
			case "elapseSec":	elapseSec = System.Int32.Parse(strValue);		break;
			case "status":		status = System.Int32.Parse(strValue);			break;
			case "joinCount":	joinCount = System.Int32.Parse(strValue);		break;

			}
		}
	}
}
