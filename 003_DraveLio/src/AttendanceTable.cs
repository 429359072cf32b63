/*
 * Fills one row of an attendance reward table from a dictionary. Each of the five reward slots is
 * a type/code/count triple keyed by the same digit. Set assigns every key on its own, so a slot
 * whose keys are missing keeps zeros. The resourceKey entry carries two values in one string and
 * is the only key that sets two fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class AttendanceTable : StructureBase
{
	public int	group  = 0;	//그룹
	public int	day  = 0;	//출석일
	public int	type1  = 0;	//보상타입1
	public int	type2  = 0;	//보상타입2
	public int	type3  = 0;	//보상타입3
	public int	type4  = 0;	//보상타입4
	public int	type5  = 0;	//보상타입5
	public int	code1  = 0;	//코드1
	public int	code2  = 0;	//코드2
	public int	code3  = 0;	//코드3
	public int	code4  = 0;	//코드4
	public int	code5  = 0;	//코드5
	public int	count1  = 0;	//수량1
	public int	count2  = 0;	//수량2
	public int	count3  = 0;	//수량3
	public int	count4  = 0;	//수량4
	public int	count5  = 0;	//수량5
	public string	resourceKey  = null;	//이미지키
	public int	impactImage  = 0;	//강조이미지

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
			case "group": 		group = System.Int32.Parse(strValue);			break;
			case "day": 		day = System.Int32.Parse(strValue);			break;
			case "type1": 		type1 = System.Int32.Parse(strValue);			break;
			case "code1": 		code1 = System.Int32.Parse(strValue);			break;
			case "count1": 		count1 = System.Int32.Parse(strValue);			break;
			case "type2":		type2 = System.Int32.Parse(strValue);			break;
			case "code2":		code2 = System.Int32.Parse(strValue);			break;
			case "count2":		count2 = System.Int32.Parse(strValue);			break;
			case "type3":		type3 = System.Int32.Parse(strValue);			break;
			case "code3":		code3 = System.Int32.Parse(strValue);			break;
			case "count3":		count3 = System.Int32.Parse(strValue);			break;
			case "type4":		type4 = System.Int32.Parse(strValue);			break;
			case "code4":		code4 = System.Int32.Parse(strValue);			break;
			case "count4":		count4 = System.Int32.Parse(strValue);			break;
			case "type5":		type5 = System.Int32.Parse(strValue);			break;
			case "code5":		code5 = System.Int32.Parse(strValue);			break;
			case "count5":		count5 = System.Int32.Parse(strValue);			break;
			// Splits on commas: "icon_a,1" sets resourceKey to "icon_a" and impactImage to 1. With
			// no comma, impactImage keeps its previous value, and any parts after the second are
			// ignored. Empty text was skipped above, so tmp always has at least one element.
			case "resourceKey": 	{
									string [] tmp = strValue.Split(',');
									resourceKey = tmp[0];
									if(tmp.Length > 1)
									{
										// A non-numeric second part throws here, after resourceKey
										// has already been set.
										impactImage = System.Int32.Parse(tmp[1]);
									}
								}
								break;

			}
		}
	}
}
