/*
 * Fills one shop entry's purchase-limit record from a key/value dictionary. shopKey is kept as
 * text, and the twelve numeric keys level1 through level6 and count1 through count6 are each
 * parsed into the field of the same name. Set walks the dictionary once, so the order of its
 * entries does not matter, and keys outside this set are ignored.
 */
using System;
using System.Collections.Generic;
using ITEMTYPE;

/// <summary>
/// 케시_성장 (단계 별 꾸러미 구매 개수 제한)
/// </summary>
public class CashGrowth : StructureBase
{
    public string shopKey;      // 판매목록Key
    /// <summary>
    /// Levels and counts pair only by their shared digit (level2 with count2). Set never links or
    /// checks them, so a missing key leaves that field at its previous value, which is 0 on a fresh
    /// object.
    /// </summary>
    public int level1;
    public int level2;
    public int level3;
    public int level4;
    public int level5;
    public int level6;

    public int count1;
    public int count2;
    public int count3;
    public int count4;
    public int count5;
    public int count6;


    #region virtual
    public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> setValue in _dic)
        {
            if (setValue.Key == null || setValue.Value == null)
                continue;

            strKey = setValue.Key;
            // strKey and strValue are not locals. They are members written on every pass, so after
            // Set returns they hold the last entry that got past the null check.
            strValue = setValue.Value.ToString();

            // An empty value is skipped just like a null one, so "level3" set to "" keeps the old
            // level3 instead of failing in Int32.Parse.
            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case "shopKey":
                    shopKey = strValue;
                    break;

                case "level1":
                    // Int32.Parse throws FormatException for text such as "1.5" or "abc", and
                    // OverflowException above 2147483647. Nothing here catches it, so fields set
                    // earlier in the loop keep their new values.
                    level1 = Int32.Parse(strValue);
                    break;

                case "count1":
                    count1 = Int32.Parse(strValue);
                    break;

                case "level2":
                    level2 = Int32.Parse(strValue);
                    break;

                case "count2":
                    count2 = Int32.Parse(strValue);
                    break;

                case "level3":
                    level3 = Int32.Parse(strValue);
                    break;

                case "count3":
                    count3 = Int32.Parse(strValue);
                    break;

                case "level4":
                    level4 = Int32.Parse(strValue);
                    break;

                case "count4":
                    count4 = Int32.Parse(strValue);
                    break;

                case "level5":
                    level5 = Int32.Parse(strValue);
                    break;

                case "count5":
                    count5 = Int32.Parse(strValue);
                    break;

                case "level6":
                    level6 = Int32.Parse(strValue);
                    break;

                case "count6":
                    count6 = Int32.Parse(strValue);
                    break;
            }
        }
    }
    #endregion
}
