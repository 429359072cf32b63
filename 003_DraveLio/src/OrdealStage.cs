using System;
using System.Collections.Generic;
using ITEMTYPE;

/// <summary>
/// 시련의 길 Stage 구조체
/// </summary>
public class OrdealStage : StructureBase
{
    /// <summary>
    /// 스테이지 상태
    /// </summary>
    public enum eOrdealStageStatus
    {
        /// <summary>
        /// 클리어 진행 중
        /// </summary>
        CURRENT = 0,
        
        /// <summary>
        ///  클리어
        /// </summary>
        CLEAR,
    }

    /// <summary>
    /// 유저 시퀀스
    /// </summary>
    public long userSeq;

    /// <summary>
    /// 게임 DB 인덱스
    /// </summary>
    public int gameDb;

    /// <summary>
    /// 스테이지
    /// </summary>
    public int stage;

    /// <summary>
    /// 상태
    /// </summary>
    public eOrdealStageStatus status;

    /// <summary>
    /// 최대 스테이지
    /// </summary>
    public int maxStage;

    // 특별 보상 마지막 스테이지 보상 
    public int m_nSpecialRewardUID;

    // 현재 아이템 사용 여부
    public bool m_bBuffAlly;
    /// <summary>
    /// Only InitBuffInfo resets these; Set and ReSetStageInfo leave them alone.
    /// </summary>
    public ITEMTYPE.eOPTION m_eBuffOptionType;
    public float m_fBuffValue;

    #region virtual
    /// <summary>
    /// Fills only the five server fields. Keys missing from the row keep their old values, and the
    /// buff fields and m_nSpecialRewardUID are never touched here.
    /// </summary>
    public override void Set(ref System.Collections.Generic.Dictionary<string, object> _dic)
    {
        foreach (KeyValuePair<string, object> setValue in _dic)
        {
            if (setValue.Key == null || setValue.Value == null)
                continue;

            strKey = setValue.Key;
            strValue = setValue.Value.ToString();

            // Null and empty values are skipped before Parse. A non-numeric or out-of-range value
            // still throws and stops the rest of the row.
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

                case "stage":
                    stage = Int32.Parse(strValue);
                    break;

                case "status":
                    // No range check. A row without "status" leaves 0, which is CURRENT.
                    status = (eOrdealStageStatus)(Int32.Parse(strValue));
                    break;

                case "maxStage":
                    maxStage = Int32.Parse(strValue);
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// 시련의 길 버프 정보 초기화
    /// </summary>
    public void InitBuffInfo()
    {
        m_bBuffAlly = true;
        m_eBuffOptionType = ITEMTYPE.eOPTION.UNKNOWN;
        m_fBuffValue = -1f;
    }

    /// <summary>
    /// 시련의 길 스테이지 정보 리셋
    /// </summary>
    public void ReSetStageInfo(OrdealStage _cOrdealStage)
    {
        // A null argument throws NullReferenceException. The buff fields and special reward UID
        // keep their current values.
        userSeq = _cOrdealStage.userSeq;            // 유저 시퀀스
        gameDb = _cOrdealStage.gameDb;              // 게임 DB
        stage = _cOrdealStage.stage;                // 스테이지
        status = _cOrdealStage.status;              // 상태
        maxStage = _cOrdealStage.maxStage;          // 일일 최대 스테이지
    }
}
