/*
 * Holds one guild member's standing on the trial path: user identity, nickname, account level,
 * representative character and avatar codes, and ordealStage. Set fills these from a key/value
 * dictionary in one pass, parsing the numbers and copying the nickname as text. Keys outside the
 * seven it handles are ignored, and null or empty values leave their fields untouched. Unlike the
 * stage in InfinityData, ordealStage is stored exactly as received, with no adjustment.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 시련의 길 길드원 정보
/// </summary>
public class OrdealGuildMember : StructureBase
{
	/// <summary>
	/// 유저 시퀀스
	/// </summary>
	public long userSeq;

	/// <summary>
	/// 게임 DB 인덱스
	/// </summary>
	public int gameDb;

	/// <summary>
	/// 닉네임
	/// </summary>
	public string nickName;

    /// <summary>
    /// 계정 레벨
    /// </summary>
    public int accLevel;

    /// <summary>
    /// 대표 캐릭터
    /// </summary>
    public int representChar;

    /// <summary>
    /// 대표 아바타
    /// </summary>
    public int representAvatar;

	/// <summary>
	/// 스테이지
	/// </summary>
	public int ordealStage;

    #region virtual
    public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> setValue in _dic)
        {
            if (setValue.Key == null || setValue.Value == null)
                continue;

            strKey = setValue.Key;
            // Every value is read through ToString, so numbers may arrive as boxed numbers or as
            // strings. Only the text form reaches Int32.Parse or Int64.Parse.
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
                    nickName = strValue;
                    break;

                case "accLevel":
                    accLevel = Int32.Parse(strValue);
                    break;

                case "representChar":
                    representChar = Int32.Parse(strValue);
                    break;

                case "representAvatar":
                    representAvatar = Int32.Parse(strValue);
		            break;

		        case "ordealStage":
		            ordealStage = Int32.Parse(strValue);
                    break;
            }
        }
    }
    #endregion
}
