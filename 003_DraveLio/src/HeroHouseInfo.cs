/*
 * Loads six numeric settings from a key/value dictionary: object type, start level, start date,
 * duration, its time unit and character code. startDate is parsed as a 64-bit value and the rest
 * as 32-bit integers. Missing, null or empty entries leave the matching field unchanged.
 */
using System;
using System.Collections.Generic;

using ITEMTYPE;


public class HeroHouseInfo : StructureBase
{
	public int objectType;	// ObjectType	오브젝트타입
	public int startLevel;	// StartLevel	시작레벨
	public long startDate;	// StartDate	시작일
	public int time;	// Time	시간
	/// <summary>
	/// Kept as a raw int. Set does not check that the number is a defined eTIMETYPE value, so any
	/// integer is stored exactly as given.
	/// </summary>
	public int timeType;	// TimeType	시간 타입 eTIMETYPE
	public int characterCode;	// CharacterCode	주인공코드


    #region virtual
    public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> setValue in _dic)
        {
            if (setValue.Key == null || setValue.Value == null)
                continue;

            strKey = setValue.Key;
            strValue = setValue.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
				case "objectType":
				objectType = Int32.Parse(strValue);
                break;

				case "startLevel":
				startLevel = Int32.Parse(strValue);
                break;

				case "startDate":
				startDate = Int64.Parse(strValue);
                break;

				case "time":
				time = Int32.Parse(strValue);
                break;

				case "timeType":
				timeType = Int32.Parse(strValue);
                break;

				case "characterCode":
				characterCode = Int32.Parse(strValue);
                break;

            }
        }
    }
    #endregion
}
