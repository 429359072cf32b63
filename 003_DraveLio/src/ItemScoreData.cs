/*
 * Pairs a user sequence with that user's item score, both parsed from a key/value dictionary.
 * userSeq is read as a 64-bit integer and itemScore as a 32-bit one.
 */
using System;
using System.Collections.Generic;

using ITEMTYPE;


public class ItemScoreData : StructureBase
{
	public long	userSeq;		// 유저 시퀀스
	public int	itemScore;		// 아이템 스코어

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
				case "userSeq":
				// userSeq uses Int64.Parse, so values above 2147483647 are accepted here, where
				// Int32.Parse would throw.
				userSeq = Int64.Parse(strValue);
                break;

				case "itemScore":
				itemScore = Int32.Parse(strValue);
                break;

            }
        }
    }
    #endregion
}
