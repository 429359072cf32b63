/*
 * Fills a character record from a dictionary and keeps code, level and exp behind TorraLorInt
 * holders instead of plain ints. Set matches keys exactly and assigns through the properties, so
 * those three values always pass through the holder's set method. Unity's serializer ignores
 * properties, so only the public holder fields can carry these three values.
 */
using UnityEngine;
using System.Collections.Generic;
using TORRALOR;

[System.Serializable]
public class Character: StructureBase
{
	public long	userSeq  = 0;	//소유주인연번
	public int	gameDb  = 0;	//DB번호
	/// <summary>
	/// The holder is created on first write. Reading before any write returns 0 without creating
	/// one.
	/// </summary>
	public int code { set{ if(svCode == null) svCode = new TorraLorInt();  bool ok = svCode.set( value ); } get{ if(svCode == null) return 0; return svCode.get(); } }//캐릭터코드
	public TorraLorInt svCode;
	/// <summary>
	/// Set assigns this field from the "cn" key.
	/// </summary>
	public string	cn  = null;	//별명
	public int level { set{ if(svLevel == null) svLevel = new TorraLorInt();  bool ok = svLevel.set( value ); } get{ if(svLevel == null) return 0; return svLevel.get(); } }//레벨
	public TorraLorInt svLevel;
	public int exp { set{ if(svExp == null) svExp = new TorraLorInt();  bool ok = svExp.set( value ); } get{ if(svExp == null) return 0; return svExp.get(); } }//경험치
	public TorraLorInt svExp;
	public string	jewel  = null;	//장착보석
	public string	skillEquip  = null;	//스킬장비
	public string	attribute  = null;	//특기
	public int	costumeCode  = 0;	//코스튬아이템코드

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
			// Unlike the int fields, userSeq is parsed as 64-bit.
			case "userSeq": 	userSeq = System.Int64.Parse(strValue);			break;
			case "gameDb": 		gameDb = System.Int32.Parse(strValue);			break;
			case "cn": 			cn = strValue;							break;
			case "code": 		code = System.Int32.Parse(strValue);	break;
			case "level": 		level = System.Int32.Parse(strValue);	break;
			// exp is parsed as Int32 to match the property type, so a larger value throws
			// OverflowException here.
			case "exp": 		exp = System.Int32.Parse(strValue);	break;
			case "jewel": 		jewel = strValue;						break;
			case "skillEquip": 	skillEquip = strValue;					break;
			case "attribute": 	attribute = strValue;					break;
			case "costumeCode": costumeCode = System.Int32.Parse(strValue);		break;

			}
		}
	}
}
