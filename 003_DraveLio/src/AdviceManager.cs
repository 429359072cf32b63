/*
 * Reads advice rows from the "advice" table into AdviceInfo objects and opens an advice popup for
 * a given contents type and sub type. getItem builds a one-row SQL query from the two enum values
 * and passes it to the inherited getItem, which turns rows into AdviceInfo through
 * parsingDetailAndKey. ShowAdvicePopup sits on top of that lookup and hands the entry it finds to
 * the popup. Caching is switched off, so each lookup goes through a query.
 */
using UnityEngine;
using System.Data;
using System.Xml.Serialization;
using System.Text;
using LitJson;

/// <summary>
/// One advice row: the contents and sub-type pair it belongs to, the localizing key of its text,
/// and a guide link index that stays -1 unless a value is read.
/// </summary>
public class AdviceInfo
{
    public AdviceManager.eAdviceContentsType m_eAdviceContentsType = AdviceManager.eAdviceContentsType.UNKOWN;
    public AdviceManager.eAdviceSubType m_AdviceSubType = AdviceManager.eAdviceSubType.NONE;
    public string m_strDescKey = string.Empty;
    public int m_nGuideLinkIdx = -1;
}

public class AdviceManager : ManagerBase<AdviceManager>
{
    /// <summary>
    /// Members are cast to int in queries and in the parsed key, so their order must match the
    /// numbers stored in ADVICE_CONTENTS_TYPE; inserting a member in the middle shifts every later
    /// value.
    /// </summary>
    public enum eAdviceContentsType
    {
        UNKOWN,             // 미설정          ( Error )
        INVENTORY,          // 인벤토리        ( TAP_NUM )
        ENCHANT,            // 강화            ( TAP_NUM )
        UPGRADE,            // 진화            ( TAP_NUM )
        JEWEL,              // 보석            ( TAP_NUM )
        JEMSTONE,           // 젬스톤          ( TAP_NUM )
        CRAFT,              // 제작            ( TAP_NUM )
        ARENA_FREE,         // 개인 대련 무료 ( Free Button )
        ARENA_RANKING,      // 순위 바꾸기 버튼 ( Change Button )
        GUIDE,              // 가이드 라인
        DAILY_MISSION, 
        EQUIPMENT_COLLECTION,
        FRIEND_INVITE,  
        SHOP,               // 상점            ( TAP_NUM )
        DAILY_RAID,
        MAIL,
        COLLECTION,
        ACHIEVEMENT,
        GUILD,
        ADVENTURE,
        HERO_HOUSE,
        DEFENCE_MODE,
        INFINITY_TOWER,
    }

    // 컨텐츠 안에서 구별되는 타입 강화의 무기인지 방어구인지?
    public enum eAdviceSubType
    {
        /// <summary>
        /// The same numeric rule applies to ADVICE_SUB_TYPE, with NONE as 0.
        /// </summary>
        NONE,
        EQUILMENT,      // 장비
        AVATAR,         // 아바타
        EPIC_SWORD,     // 서사검
        JEWEL,          // 보석
        JEMSTONE,       // 젬스톤
        WEAPON,         // 무기
        ARMOR,          // 방어구
        ACCESSORY,      // 악세서리
        TEAM_MANAGE,    // 팀 관리
        RANKING,        // 개인대련 순위 변경
        MACHING_LIST,   // 도전자 리
        CASH,           // 다이아
        GOLD,           // 골드
        KEY,            // 해금 키
        ARENA_SHOP,     // 아레나 상점
        RAID_SHOP,      // 레이드 상점
        RAID_DUNGEON_SELECT,    // 레이드 던전 선택
        RAID_DIFFICULT_SELECT,  // 레이드 난이도 선택
        SUMMON,             // 소환
        CHALLENGE_ASSIGNMENT,
        ACHIEVEMENT,        // 업적 보상
        GUILD_RECOMMEND_SEARCH, //추천길드 검색
        GUILD_CREATE,       //길드 생성
        GUILD_INFORMATION,
        BASIC_HERO,
        HERO_HOUSE,
    }

    /// <summary>
    /// Index into m_arrTableName for the single advice table; TYPE_MAX is that array's length.
    /// </summary>
    static int TYPE_ADVICE = 0;
    const int TYPE_MAX = 1;

    //. 생성자
    public AdviceManager()
    {
        if (m_arrTableName == null)
            m_arrTableName = new string[TYPE_MAX] { "advice" };

        // With the cache off and both delegates null, the cache-add step in parsingDetailAndKey
        // never runs for this manager.
        m_bUseCache = false;
        m_delGetCachedItem = null;
        m_delAddCacheItem = null;
    }

    //. 소멸자
    ~AdviceManager()
    {
        clearValues();
    }

    /// <summary>
    /// Builds an AdviceInfo from one row and returns the key "contents_sub" as a string; for
    /// example, ADVICE_CONTENTS_TYPE 2 (ENCHANT) and ADVICE_SUB_TYPE 6 (WEAPON) give "2_6". Only
    /// _nType 0 is handled; any other type returns null and leaves _out as a fresh T.
    /// </summary>
    public override object parsingDetailAndKey<T>(ref T _out, DataRow _cDataRow, int _nType = 0)
    {
        object nRet = null;

        _out = new T();
        switch ((int)_nType)
        {
            case 0:
                {
                    AdviceInfo cInfo = new AdviceInfo
                    {
                        m_eAdviceContentsType = (AdviceManager.eAdviceContentsType)(getIntToString(_cDataRow["ADVICE_CONTENTS_TYPE"].ToString())),
                        m_AdviceSubType = (AdviceManager.eAdviceSubType)(getIntToString(_cDataRow["ADVICE_SUB_TYPE"].ToString())),
                        m_strDescKey = _cDataRow["LOCALIZING_KEY"].ToString()
                    };
                    if (null != _cDataRow["GUIDE_LINK_ID"])
                        cInfo.m_nGuideLinkIdx = getIntToString(_cDataRow["GUIDE_LINK_ID"].ToString());

                    nRet = string.Format("{0}_{1}", (int)cInfo.m_eAdviceContentsType, (int)cInfo.m_AdviceSubType);
                    // The cast through object lets the AdviceInfo be returned as the generic T.
                    _out = (T)(object)cInfo;
                }
                break;
        }

        if (null != m_delAddCacheItem && true == m_bUseCache)
            m_delAddCacheItem(_nType, nRet, _out);

        return nRet;
    }

    public string getDesc(eAdviceContentsType _eContents, eAdviceSubType _eSub)
    {
        StringBuilder strbResult = new StringBuilder();

        strbResult.AppendFormat("SELECT * FROM {0} ", m_arrTableName[0]);
        strbResult.AppendFormat("WHERE ADVICE_CONTENTS_TYPE = {0} ", (int)_eContents);
        strbResult.AppendFormat("AND ADVICE_SUB_TYPE = {0} LIMIT 1 ", (int)_eSub);

        return string.Empty;
    }

    public AdviceInfo getItem(eAdviceContentsType _eContents, eAdviceSubType _eSub)
    {
        StringBuilder strbResult = new StringBuilder();

        // For ENCHANT and WEAPON this builds SELECT * FROM advice WHERE ADVICE_CONTENTS_TYPE = 2
        // AND ADVICE_SUB_TYPE = 6 LIMIT 1, so at most one row comes back even if the table holds
        // duplicates.
        strbResult.AppendFormat("SELECT * FROM {0} ", m_arrTableName[0]);
        strbResult.AppendFormat("WHERE ADVICE_CONTENTS_TYPE = {0} ", (int)_eContents);
        strbResult.AppendFormat("AND ADVICE_SUB_TYPE = {0} LIMIT 1 ", (int)_eSub);

        return getItem<AdviceInfo>(TYPE_ADVICE, null, strbResult.ToString());
    }

    public void ShowAdvicePopup(eAdviceContentsType _eContents, eAdviceSubType _eSub)
    {
        AdviceInfo info = getItem(_eContents, _eSub);
        // When no entry matches, no popup opens.
        if (null != info)
        {
            // The common popup view is opened first so GetUI_Script can find its script; m_bDoInit
            // is then set on it before the advice popup type is shown and filled.
            UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_POPUP_COMMON, false);
            UIPopup_Common popup = UI_Manager.Instance.GetUI_Script<UIPopup_Common>(eUI_InstanceType.EUI_POPUP_COMMON);
            if (null != popup)
            {
                popup.m_bDoInit = true;
                UIPopup_Advice advice = popup.ShowPopup(UIPopup_Common.ePopupType.PT_ADVICE) as UIPopup_Advice;
                advice.SetContents(info);
            }
        }
    }
}
