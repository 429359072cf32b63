/*
 * Reads a single order value from a key/value dictionary into this record. Every other key is
 * ignored, and an entry with a null or empty value leaves order unchanged.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 고정과금
/// </summary>
public class FixedCharge : StructureBase
{
    public int order;     // 주문순서

    /////////////////////////////////////////////////////////////////////////////////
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
                case "order":
                    // Int32.Parse throws on non-numeric or out-of-range text, and the exception
                    // leaves Set in the middle of the loop.
                    order = Int32.Parse(strValue);
                    break;
            }
        }
    }
    #endregion
}
