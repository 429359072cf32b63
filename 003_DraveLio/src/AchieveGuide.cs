using System;
using System.Collections.Generic;

/// <summary>
/// 업적_가이드
/// </summary>
public class AchieveGuide : StructureBase
{
    /// <summary>
    /// 업적 진행 상태
    /// </summary>
    public enum eStatus
    {
        /// <summary>
        /// 없음
        /// </summary>
        NONE = -1,

        /// <summary>
        /// 진행 중
        /// </summary>
        PROGRESS,

        /// <summary>
        /// 보상 가능
        /// </summary>
        AVAILABLE_REWARD,

        /// <summary>
        /// 모두 완료
        /// </summary>
        ALL_COMPLETE
    }

    public int achieveId;           // 업적 ID (업적 가이드는 대표 업적만 가진다.)
    public int myConditionCount;    // 내 업적 달성 수치
    /// <summary>
    /// The default value 0 means PROGRESS, not NONE (-1).
    /// </summary>
    public eStatus status;          // 진행 상태.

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
                case "achieveId":
                    achieveId = Int32.Parse(strValue);
                    break;

                case "myConditionCount":
                    myConditionCount = Int32.Parse(strValue);
                    break;

                case "status":
                    // The cast has no range check. A row without "status" leaves PROGRESS, so NONE
                    // needs an explicit -1 from the row.
                    status = (eStatus)(Int32.Parse(strValue));
                    break;
            }
        }
    }
    #endregion
}
