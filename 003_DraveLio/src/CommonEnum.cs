using UnityEngine;


//eCHARACTERTYPE - 캐릭터에 고유하게 붙어 있는 타입 ( 각 캐릭터는 각각의 타입이 있다 )
public enum eCHARACTERTYPE
{
	/// <summary>
	/// StringValue gives the text that StringEnum returns for each member.
	/// </summary>
	[StringValue("UNKNOWN")]
	CHARTYPE_UNKNOWN = 0,
	[StringValue("AttackType")]
	CHARTYPE_ATKTYPE,
	[StringValue("DefenceType")]
	CHARTYPE_DEFTYPE,
	[StringValue("SupportType")]
	CHARTYPE_SUPPORTTYPE,	
	[StringValue("HybridType")]
	CHARTYPE_HYBRIDTYPE,
}

//eUIObjectType - UI 객체 종류 enum 타입
public enum eUIObjectType
{
	UOT_UNKNOWN = 0,	
	UOT_CHARACTER,	
	UOT_EQUIPMENT,	
}

public enum eEquipSortType 
{ 
	EST_WHOLE = 0, 	//전체 
	EST_WAEPON, //무기
	EST_ARMOR, //방어구
	EST_RING, //반지
	EST_NECKLACE, 	// 목걸이
}
