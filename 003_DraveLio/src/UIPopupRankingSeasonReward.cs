/*
 * Shows a season ranking reward popup with two reward slots, the player's rank and percentile, a
 * marker placed by rank tier, and a message box sized to its text. Awake collects the tweeners
 * under the graph, pointer and message objects once. SetData calls Init, which hides those three
 * objects and clears the reward labels, then fills every label from the reward data and the
 * previous season's ranking. OpenPopup runs a coroutine that shows the three objects one after
 * another and replays their tweeners, so SetData belongs before OpenPopup.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIPopupRankingSeasonReward : UIPopupBase
{
    /// <summary>
    /// Ranks at or below this count are shown as an absolute rank and placed in tier 0 rather than
    /// by percent.
    /// </summary>
    static int  LIMIT_RANKING   = 200;
    static float START_POSITION_Y   = 0.0f;
    static float CELL_HEIGHT        = 0.0f;

    /// <summary>
    /// Upper percent bounds of tiers 1 to 4, searched in ascending order by GetRankPercentIdx.
    /// </summary>
    private readonly int[] RANK_PERCENT       = new int[] { 2, 10, 30, 70 };
    
    public UISprite         m_sprRewardIcon1;           
    public UILabel          m_lblRewardName1;     
    public UILabel          m_lblRewardCount1;  

    public UISprite         m_sprRewardIcon2;       
    public UILabel          m_lblRewardName2;     
    public UILabel          m_lblRewardCount2;    

    public GameObject       m_gObjMyInfo;
    public UISprite         m_sprHeroIcon;
    public UILabel          m_lblMyRank;
    public UISprite         m_sprMessageBox;
    public UILabel          m_lblHeroMessage;
    public UILabel          m_lblTotalCount;
    public UILabel          m_lblMyRankPercent;

    public GameObject m_gObjGraph;
    public GameObject m_gObjPointer;
    public GameObject m_gObjMsg;

    /// <summary>
    /// Filled once in Awake and replayed by TweenActionStart, one list per animated object.
    /// </summary>
    List<UITweener> m_cTweenerList = new List<UITweener>();
    List<UITweener> m_cTweenerListPointer = new List<UITweener>();
    List<UITweener> m_cTweenerListMsg = new List<UITweener>();

    public override void Awake()
    {
        base.Awake();

        UITweener[] Tweener;
        // Passing true includes tweeners on inactive children, so the lists are complete even
        // while the objects are hidden.
        Tweener = m_gObjGraph.GetComponentsInChildren<UITweener>(true);
        for (int i=0; i < Tweener.Length; ++i)
        {
            m_cTweenerList.Add(Tweener[i]);
            Tweener[i].ResetToBeginning();
        }

        Tweener = m_gObjPointer.GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < Tweener.Length; ++i)
        {
            m_cTweenerListPointer.Add(Tweener[i]);
            Tweener[i].ResetToBeginning();
        }

        Tweener = m_gObjMsg.GetComponentsInChildren<UITweener>(true);
        for (int i = 0; i < Tweener.Length; ++i)
        {
            m_cTweenerListMsg.Add(Tweener[i]);
            Tweener[i].ResetToBeginning();
        }
    }

    IEnumerator TweenActionStart()
    {
        // The graph appears 0.5s after opening, the pointer at 1.6s and the message at 2.6s.
        yield return new WaitForSeconds(0.5f);
        m_gObjGraph.SetActive(true);
        m_gObjPointer.SetActive(false);
        m_gObjMsg.SetActive(false);

        int i;
        for (i = 0; i < m_cTweenerList.Count; ++i)
        {
            // Resetting before PlayForward makes a reopened popup replay from the start instead of
            // staying at the finished state.
            m_cTweenerList[i].ResetToBeginning();
            m_cTweenerList[i].PlayForward();
        }

        yield return new WaitForSeconds(1.1f);
        m_gObjPointer.SetActive(true);
        for (i = 0; i < m_cTweenerListPointer.Count; ++i)
        {
            m_cTweenerListPointer[i].ResetToBeginning();
            m_cTweenerListPointer[i].PlayForward();
        }

        yield return new WaitForSeconds(1.0f);
        m_gObjMsg.SetActive(true);
        for (i = 0; i < m_cTweenerListMsg.Count; ++i)
        {
            m_cTweenerListMsg[i].ResetToBeginning();
            m_cTweenerListMsg[i].PlayForward();
        }
    }

    public override void Init()
    {
        // Clearing here matters because a summon ticket slot never writes its count label, which
        // would otherwise keep text from an earlier call.
        m_lblRewardCount1.text   = string.Empty;
        m_lblRewardName1.text    = string.Empty;
        m_lblRewardCount2.text   = string.Empty;
        m_lblRewardName2.text    = string.Empty;

        m_gObjGraph.SetActive(false);
        m_gObjPointer.SetActive(false);
        m_gObjMsg.SetActive(false);
    }

    // 랭킹보상 아이디와, 이전시즌 정보를 넣어주세요
    public void SetData(ArenaRewardData _cData, Ranking _cBeforeSeason)
    {
        // Init also hides the animated objects until the opening coroutine shows them.
        Init();

        SetHeroIcon();

        // 보상셋팅
        COMMONTYPE.eREWARDTYPE eRewardType1 = (COMMONTYPE.eREWARDTYPE)_cData.m_nType[0];
        // Reads entries 0 and 1 of the type, count and code arrays, so the reward data needs at
        // least two of each.
        COMMONTYPE.eREWARDTYPE eRewardType2 = (COMMONTYPE.eREWARDTYPE)_cData.m_nType[1];

        // 나의 위치표시
        m_gObjMyInfo.transform.localPosition = new Vector3(0, 224 - 38 * GetRankPercentIdx(_cBeforeSeason.rankPercent, _cBeforeSeason.rank), 0);

        // 소환문양은 텍스트에 갯수표시하지 않는다. 
        if (eRewardType1 == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            // For a summon ticket the name label goes where the count label goes for other types,
            // and no reward type text is written.
            Common.Util.SetArenaRewardReward(ref m_sprRewardIcon1, ref m_lblRewardName1, _cData.m_nType[0], _cData.m_nCount[0], _cData.m_nCode[0]);
        }
        else
        { 
            m_lblRewardName1.text = Common.Util.GetRewardInfoText(eRewardType1);
            Common.Util.SetArenaRewardReward(ref m_sprRewardIcon1, ref m_lblRewardCount1, _cData.m_nType[0], _cData.m_nCount[0], _cData.m_nCode[0]);
        }

        if (eRewardType2 == COMMONTYPE.eREWARDTYPE.SUMMON_TICKET)
        {
            Common.Util.SetArenaRewardReward(ref m_sprRewardIcon2, ref m_lblRewardName2, _cData.m_nType[1], _cData.m_nCount[1], _cData.m_nCode[1]);
        }
        else
        {
            m_lblRewardName2.text = Common.Util.GetRewardInfoText(eRewardType2);
            Common.Util.SetArenaRewardReward(ref m_sprRewardIcon2, ref m_lblRewardCount2, _cData.m_nType[1], _cData.m_nCount[1], _cData.m_nCode[1]);
        }

        // Within the top 200 the percent label shows the rank itself instead of a percentage.
        if (_cBeforeSeason.rank <= LIMIT_RANKING)
        {
            m_lblMyRankPercent.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(STRING_CACHE.POPUP_RANKING_SEASON_REWARD_TOP), _cBeforeSeason.rank);
        }
        else
        {
            float fRankPercent = _cBeforeSeason.rankPercent;
            // A percent that is a whole multiple of 2, 3, 5 or 7 is shown unchanged; any other
            // gets 0.05 added, so 13 shows as 13.05 and 11.3 as 11.35.
            if ((fRankPercent % 2) == 0f || (fRankPercent % 3) == 0f || (fRankPercent % 5) == 0f || (fRankPercent % 7) == 0f)
            {
                m_lblMyRankPercent.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(STRING_CACHE.POPUP_RANKING_SEASON_REWARD_PERCENT), fRankPercent);
            }
            else
            {
                m_lblMyRankPercent.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(STRING_CACHE.POPUP_RANKING_SEASON_REWARD_PERCENT), fRankPercent + 0.05f);
            }
        }
        m_lblMyRank.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(STRING_CACHE.POPUP_RANKING_SEASON_REWARD_MY_RANK), _cBeforeSeason.rank);
        // Total player count is derived from rank and percent, e.g. rank 500 at 25 percent gives
        // 2000.
        m_lblTotalCount.text = string.Format(MultiTypeBaseListManager<StringsManager>.getInstance().getStrings(STRING_CACHE.POPUP_RANKING_SEASON_REWARD_MY_RANK), (_cBeforeSeason.rank * 100 / _cBeforeSeason.rankPercent));

        // 메세지
        SetMessageBox(StringsManager.getInstance().getDescriptions(_cData.m_strTooltip));
    }


    void SetHeroIcon()
    {
        AccountDetail accountInfo = UserInfo.getInstance().m_cAccountInfo;
        // With no avatar set, the icon comes from the representative character, and character 0
        // falls back to 1.
        if (accountInfo.representAvatar <= 0)
        {
            if (accountInfo.representChar == 0)
            {
                // This writes into the shared account info, so the fallback stays for later
                // readers too.
                accountInfo.representChar = 1;
            }
            HeroInfo _info = ((HeroInfo)HeroManager.getInstance().getItem<HeroInfo>(accountInfo.representChar)).Clone() as HeroInfo;
            // The flag is set on the object returned by Clone rather than on the manager's entry.
            _info.m_bIsAnotherHero = true;
            Common.Util.SetAtlasImg(ref m_sprHeroIcon, _info.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), _info.getResPath(ObjectStats.IDX_RES_ICON), false);
        }
        else
        {
            ItemBase base2;

            // The avatar id is first tried as a costume, whose item uid is then used; otherwise it
            // is used directly as an item id.
            CostumeDataInfo costumedata = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(accountInfo.representAvatar);
            if (costumedata != null)
            {
                base2 = (ItemBase)ManagerBase<ItemManager>.getInstance().getItem(costumedata.ITEM_UID);
            }
            else
            {
                base2 = (ItemBase)ManagerBase<ItemManager>.getInstance().getItem(accountInfo.representAvatar);
            }
            Common.Util.SetAtlasImg(ref m_sprHeroIcon, base2.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), base2.getResPath(ObjectStats.IDX_RES_ICON), false);
        }
    }

    void SetMessageBox(string _strMsg)
    {
        m_lblHeroMessage.text = _strMsg;
        Vector2 size = m_lblHeroMessage.printedSize;
        Vector4 border = m_sprMessageBox.border;
        // Width adds border.x, border.z and twice border.x, height adds border.y twice and
        // border.w: text 100 by 40 with borders 10, 8, 12, 6 gives 142 by 62.
        size.x += border.x + border.z + (border.x * 2f);
        size.y += border.y + border.w + border.y;

        m_sprMessageBox.width = Mathf.RoundToInt(size.x);
        m_sprMessageBox.height = Mathf.RoundToInt(size.y);
    }

    int GetRankPercentIdx(float _fPercent, int _nRank)
    {
        // Top ranks return tier 0 before any percent is checked.
        if(_nRank <= LIMIT_RANKING)
        {
            return 0;
        }

        for(int i = 0; i < RANK_PERCENT.Length; ++i)
        {
            // Returns the first tier whose bound holds the percent, e.g. 5 percent gives 2.
            if(_fPercent <= RANK_PERCENT[i])
            {
                return i + 1;
            }
        }

        // Percents above 70 share tier 4 with the 30 to 70 tier.
        return RANK_PERCENT.Length;
    }

    public override void OpenPopup()
    {
        base.OpenPopup();

        // A new reveal coroutine starts on every open.
        Coroutine cCoroutine = StartCoroutine(TweenActionStart());

        // Logs a screen view each time the popup opens.
        SingletonTemplate<GoogleAnalyticsManager>.Instance.LogScreen("Rewards Rank Popup");
    }

    public override void ClosePopup()
    {
        base.ClosePopup();
    }
}
