/*
 * Records a support entry for a user. Set parses userSeq, gameDb and regDate from a key/value
 * dictionary, reading the sequence and the registration date as 64-bit values.
 */
using System;
using System.Collections.Generic;

public class Support : StructureBase
{
    public long userSeq;                        // 유저 시퀀스
    public int gameDb;                          // 게임 DB
    public long regDate;                        // 등록일

    public Support()
    {
    }

    #region virtual
    public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> setValue in _dic)
        {
            if (setValue.Key == null || setValue.Value == null)
                continue;

            strKey = setValue.Key;
            // The switch matches keys case-sensitively, so "UserSeq" would be ignored. Null or
            // empty values are skipped and leave the field at its prior value.
            strValue = setValue.Value.ToString();

            if (strKey == null || strKey.Length <= 0 || strValue == null || strValue.Length <= 0)
                continue;

            switch (strKey)
            {
                case "userSeq":
                    userSeq = Int64.Parse(strValue);
                    break;

                case "gameDb":
                    gameDb = Int32.Parse(strValue);
                    break;

                case "regDate":
                    regDate = Int64.Parse(strValue);
                    break;
            }
        }
    }
    #endregion
}
