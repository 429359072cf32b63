/*
 * Reads one costume item code from a key/value dictionary. The "code" entry is parsed with
 * Int32.Parse, and every other key is ignored.
 */
using System;
using System.Collections.Generic;

using ITEMTYPE;


public class ItemCostume : StructureBase
{
    public int code;		// 코스튬 아이템 코드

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
				case "code":
				// A null or empty "code" value keeps the previous code, which is 0 on a new
				// object. Non-numeric text throws.
				code = Int32.Parse(strValue);
                break;

            }
        }
    }
    #endregion
}
