/*
 * Holds one player's entry: identity (userSeq, gameDb, nickName), level, representative character
 * and avatar codes, and stage. Set fills these from a key/value dictionary, parsing numbers with
 * Int32 or Int64 and copying nickName as text. It raises stage by one on the way in, so this
 * object never holds the raw stored stage. The empty constructor leaves every field at its default
 * until Set is called.
 */
using System;
using System.Collections.Generic;

public class InfinityData : StructureBase
{
    public long userSeq;                        // 유저 시퀀스
    public int gameDb;                          // 게임 디비
    public string nickName;                     // 닉네임
    public int level;                           // 레벨
    public int representChar;                   // 대표 캐릭터
    public int representAvatar;                 // 대표 아바타
    public int stage;                           // 스테이지

    public InfinityData()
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

                case "nickName":
                    // nickName is taken from the value's ToString, so a non-string value becomes
                    // its text form. An empty name is skipped and the previous nickName is kept.
                    nickName = strValue;
                    break;

                case "level":
                    level = Int32.Parse(strValue);
                    break;

                case "representChar":
                    representChar = Int32.Parse(strValue);
                    break;

                case "representAvatar":
                    representAvatar = Int32.Parse(strValue);
                    break;

                case "stage":
                    // Example: a stored value of "4" gives stage 5. A missing stage key leaves
                    // stage at 0 on a fresh object, not 1.
                    stage = Int32.Parse(strValue) + 1;      // DB에는 플레이한 스테이지가 저장 되어 있기 때문에 FE에서는 +1을 해줘야 한다.
                    break;
            }
        }
    }
    #endregion
}
