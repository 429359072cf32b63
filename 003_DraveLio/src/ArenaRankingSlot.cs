/*
 * Renders one ranking row, used for arena ranking through SetDataRank and for the hall of fame
 * through SetDataHallOfFame. Both set the rank badge, own-row background, level, name,
 * comma-grouped score, portrait and guild mark. Init hides the row and clears the account, and
 * either Set call shows the row again and keeps the account for clicks. Clicking another player's
 * row asks the server for that user's info and opens the info popup on success. The guild button
 * chains two server requests before opening the guild view as a guest.
 */
using UnityEngine;

public class ArenaRankingSlot : MonoBehaviour
{
    public UILabel m_localLbLv;
    public UILabel m_localLbScore;

	// From Prefab Setting
	public UISprite m_sprRank;
	public UILabel	m_lblRank;

	public UISprite m_sprCharIcon;
	public UISprite m_sprGuildIcon;

	public UILabel	m_lblLv;
	public UILabel	m_lblName;
	public UILabel m_lblScore;

	[HideInInspector]
	public GameObject	m_cachedGameObject;
    public UISprite m_sprBg;

    private Account m_cAccount;
    /// <summary>
    /// True marks the local player's row. OnClick then returns at once, so that row opens nothing.
    /// </summary>
    private bool IsMy;
    public UIButton m_guildInfoBtn;
    public GameObject m_gObjMyRankLayout;

    public void ConvertLocalValues()
    {
        // Localized captions for the score and level headings, applied once in Start.
        m_localLbScore.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("pt_num");
        m_localLbLv.text = MultiTypeBaseListManager<StringsManager>.getInstance().getStrings("DUNGEON_UI53");
    }

    public void Start()
    {
        ConvertLocalValues();
    }

    public void Init()
	{
        IsMy = false;
        m_cAccount = null;
		if(m_cachedGameObject == null)
		{
			m_cachedGameObject = gameObject;
		}
		m_cachedGameObject.SetActive(false);

        m_gObjMyRankLayout.SetActive(IsMy);
	}

    // 아레나 랭킹 출력 시 사용
    public void SetDataRank(Account _cAccount , GuildMarkInfo _cGuildMarkInfo , ArenaScore _cArenaScore , int _nRank , bool _isMy)
	{
        m_cAccount = _cAccount;
        IsMy = _isMy;
		m_cachedGameObject.SetActive(true);

		// Ranks 1 to 3 use a medal sprite with empty text, so rank 2 gives "stand_rank02". Rank 0,
		// negative ranks and ranks of 4 or more show the number over "Ranking_none".
		if(_nRank > 0 && _nRank <= 3)
		{
			m_lblRank.text = string.Empty;
			m_sprRank.spriteName = string.Format("stand_rank0{0}", _nRank);
		}
		else
		{
			m_lblRank.text = _nRank.ToString();
			m_sprRank.spriteName = "Ranking_none";
		}

        if (_isMy)
            m_sprBg.spriteName = "Ranking_custom_my";
        else
            m_sprBg.spriteName = "Ranking_custom_bg";

        m_gObjMyRankLayout.SetActive(_isMy);

		m_lblLv.text = _cAccount.level.ToString();
		m_lblName.text = _cAccount.nickName;
        // "{0:#,0}" groups thousands with the current culture's separator, so 1234567 shows as
        // "1,234,567" and 0 shows as "0".
        m_lblScore.text = string.Format("{0:#,0}", _cArenaScore.score);

		// A representAvatar of 0 or less selects the hero portrait, and a representChar of 0 is
		// forced to 1 in the account. A positive value is tried as a costume id whose ITEM_UID
		// names the item, then falls back to being an item id.
		if(_cAccount.representAvatar <= 0)
		{
            if (_cAccount.representChar == 0)
            {
                _cAccount.representChar = 1;
            }
			HeroInfo clHero = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_cAccount.representChar).Clone() as HeroInfo;
			clHero.m_bIsAnotherHero = true;

			Common.Util.SetAtlasImg(ref m_sprCharIcon, clHero.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), clHero.getResPath(ObjectStats.IDX_RES_ICON));
		}
		else
		{

			ItemBase itemInfo = null;
			CostumeDataInfo costumeInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_cAccount.representAvatar);
			if(costumeInfo != null)
			{
				itemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(costumeInfo.ITEM_UID);
			}
			else
				itemInfo =  ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cAccount.representAvatar);

			Common.Util.SetAtlasImg(ref m_sprCharIcon, itemInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), itemInfo.getResPath(ObjectStats.IDX_RES_ICON));
		}


        // The mark is drawn only when guildMark is nonzero and mark info was passed in. The guild
        // button is then disabled when the row's guildSeq equals the local player's own.
        if (_cAccount.guildMark != 0 && _cGuildMarkInfo != null)
		{
			Common.Util.SetAtlasImg(ref m_sprGuildIcon,  _cGuildMarkInfo.m_strAtlasPath, _cGuildMarkInfo.m_strSpriteName);
			m_guildInfoBtn.isEnabled = !(m_cAccount.guildSeq == UserInfo.getInstance().m_cAccountInfo.guildSeq);
		}
		else
		{
			m_sprGuildIcon.spriteName = string.Format("GuildMark_{0}", GlobalDefine.c_Empty);
			m_guildInfoBtn.isEnabled = false;
		}
	}

    // 명예의 전당 출력 시 사용
    public void SetDataHallOfFame(Account _cAccount , RankingHonor _cRankingHonor , int _nRank , bool _isMy)
    {
        m_cAccount = _cAccount;
        IsMy = _isMy;
        m_cachedGameObject.SetActive(true);

        if (_nRank > 0 && _nRank <= 3)
        {
            m_lblRank.text = string.Empty;
            m_sprRank.spriteName = string.Format("stand_rank0{0}", _nRank);
        }
        else
        {
            m_lblRank.text = _nRank.ToString();
            m_sprRank.spriteName = "Ranking_none";
        }

        if (_isMy)
            m_sprBg.spriteName = "Ranking_custom_my";
        else
            m_sprBg.spriteName = "Ranking_custom_bg";

        m_gObjMyRankLayout.SetActive(_isMy);

        m_lblLv.text = _cAccount.level.ToString();
        m_lblName.text = _cAccount.nickName;
        m_lblScore.text = string.Format("{0:#,0}", _cRankingHonor.score);

        if (_cAccount.representAvatar <= 0)
        {
            if (_cAccount.representChar == 0)
            {
                _cAccount.representChar = 1;
            }
            HeroInfo clHero = ManagerBase<HeroManager>.getInstance().getItem<HeroInfo>(_cAccount.representChar).Clone() as HeroInfo;
            clHero.m_bIsAnotherHero = true;

            Common.Util.SetAtlasImg(ref m_sprCharIcon, clHero.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), clHero.getResPath(ObjectStats.IDX_RES_ICON));
        }
        else
        {

            ItemBase itemInfo = null;
            CostumeDataInfo costumeInfo = ManagerBase<CostumeDataManager>.getInstance().getItem<CostumeDataInfo>(_cAccount.representAvatar);
            if (costumeInfo != null)
            {
                itemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(costumeInfo.ITEM_UID);
            }
            else
                itemInfo = ManagerBase<ItemManager>.getInstance().getItem<ItemBase>(_cAccount.representAvatar);

            Common.Util.SetAtlasImg(ref m_sprCharIcon, itemInfo.getResPath(ObjectStats.IDX_RES_ICON_ATLAS), itemInfo.getResPath(ObjectStats.IDX_RES_ICON));
        }

        // Unlike the arena path, this looks the mark info up itself by the account's guildMark. It
        // enables the button without comparing against the local player's guild.
        if (_cAccount.guildMark != 0)
        {
            GuildMarkInfo guildMarkInfo = ManagerBase<GuildManager>.getInstance().getItem<GuildMarkInfo>(_cAccount.guildMark);
            Common.Util.SetAtlasImg(ref m_sprGuildIcon, guildMarkInfo.m_strAtlasPath, guildMarkInfo.m_strSpriteName);
            m_guildInfoBtn.isEnabled = true;
        }
        else
        {
            m_sprGuildIcon.spriteName = string.Format("GuildMark_{0}", GlobalDefine.c_Empty);
            m_guildInfoBtn.isEnabled = false;
        }
    }

	void OnClick()
	{
        if (IsMy)
            return;

		if(m_cAccount != null)
		{
			AudioSource source = sAudioManager.getInstance().EffectSoundPlay( "sound_system_reset");
            System.Collections.Generic.List<int> itemlist = new System.Collections.Generic.List<int>();
            // The list sent with the request holds the values 1 through 5.
            for (int i = 0; i < 5; i++)
            {
                itemlist.Add(i + 1);
            }
			// The success delegate is registered before the packet is sent, so the reply routes to
			// OpenAnotherHeroInfo.
			SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("GET_OTHER_USER_INFO", OpenAnotherHeroInfo);
            SingletonTemplate<NetworkInstance>.Instance.sendPacket("GET_OTHER_USER_INFO", m_cAccount.userSeq, m_cAccount.gameDb, 1, itemlist);
		}
	}

    private void OpenAnotherHeroInfo(params object[] _argList)
    {
        UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
        UIAnotherHeroInfo cAnotherForPop = UI_Manager.Instance.GetUI_Script<UIAnotherHeroInfo>(eUI_InstanceType.EUI_ANOTHER_HEROINFO);
        if (cAnotherForPop != null)
        {
            cAnotherForPop.m_strNickName = m_cAccount.nickName;
            // Passes null arena info and score 0, where arena opponent slots pass the match's
            // arena info and score.
            cAnotherForPop.m_cHeroInfoPop.SetArenaInfo(null, 0);
            cAnotherForPop.CloseAllWindow();
            cAnotherForPop.IsGuildOtherUserInfo = false;
        }
    }

    public void OnGuildInfo()
    {
        // Needs m_cAccount from a Set call. A guildSeq of 0 or less logs and returns without sound
        // or requests.
        if (m_cAccount.guildSeq <= 0)
        {
            Debug.Log("길드가 없는 유저입니다.");
            return;
        }
        AudioSource source = sAudioManager.getInstance().EffectSoundPlay("sound_system_reset");

        // The guild view is loaded first. The GET_GUILD_INFOMATION success then sends
        // GET_GUILD_LIST_GUILD with this row's guildSeq, and that success builds the summary and
        // opens the view. Each delegate is registered before its packet.
        UI_Manager.Instance.LoadView(eUI_InstanceType.EUI_GUILD_MAIN);
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("GET_GUILD_INFOMATION", SendGuidlSearchList);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("GET_GUILD_INFOMATION");
    }

    void SendGuidlSearchList(params object[] _argList)
    {
        SingletonTemplate<NetworkInstance>.Instance.setSuccessDelegate("GET_GUILD_LIST_GUILD", SuccessGetGuildInfo);
        SingletonTemplate<NetworkInstance>.Instance.sendPacket("GET_GUILD_LIST_GUILD", m_cAccount.guildSeq);
    }

    void SuccessGetGuildInfo(params object[] _argList)
    {
        stGuildSlotInfo_Small GuildSlotInfo = new stGuildSlotInfo_Small();

        // Only the first argument is read, as a GuildObject. A null list or a null first entry
        // opens nothing.
        if (_argList != null)
        {
            if (_argList[0] != null)
            {
                GuildObject cGuildObject = _argList[0] as GuildObject;

                GuildSlotInfo.Init();

                GuildSlotInfo.m_nGuildSeq = cGuildObject.guildSeq;
                GuildSlotInfo.m_strGuildName = cGuildObject.name;
                GuildSlotInfo.m_nGuildMark = cGuildObject.guildMark;
                GuildSlotInfo.m_nGuildLevel = cGuildObject.level;
                GuildSlotInfo.m_nGuildExp = cGuildObject.guildExp;
                GuildSlotInfo.m_nGuildMemberCount = cGuildObject.memberCount;
                GuildSlotInfo.m_strLeaderName = cGuildObject.masterNickName;
                GuildSlotInfo.m_strGuildIntro = cGuildObject.guildIntro;
                GuildSlotInfo.m_strGuildNotice = cGuildObject.guildNotice;
                GuildSlotInfo.m_bIsAutoJoinEnable = cGuildObject.autoJoinEnable;
                GuildSlotInfo.m_bIsPublicizeEnable = cGuildObject.publicizeEnableEnable;

                UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_GUILD_MAIN);
                UIGuild_Main cGuild_Main = UI_Manager.Instance.GetUI_Script<UIGuild_Main>(eUI_InstanceType.EUI_GUILD_MAIN);
                if (cGuild_Main != null)
                {
                    // Manage data is reset before the guest screen depth is set and the other
                    // guild's summary is shown.
                    cGuild_Main.m_cGuild_Manage.GuildInfoInit();

                    cGuild_Main.m_eCurScreenDepth = UIGuild_Main.eScreenDepth_Guild.ESDG_GUILD_MANAGE_GUEST;
                    cGuild_Main.m_cGuild_Manage.ShowOtherGuildInfo(GuildSlotInfo, false);
                }
            }
        }
    }

	public void OnDestroy()
	{
        Common.Util.Del<UILabel>(ref m_localLbLv);
        Common.Util.Del<UILabel>(ref m_localLbScore);

		Common.Util.Del<UISprite>(ref m_sprRank);
		Common.Util.Del<UILabel>(ref m_lblRank);

		Common.Util.Del<UISprite>(ref m_sprCharIcon);
		Common.Util.Del<UISprite>(ref m_sprGuildIcon);

		Common.Util.Del<UILabel>(ref m_lblLv);
		Common.Util.Del<UILabel>(ref m_lblName);
		Common.Util.Del<UILabel>(ref m_lblScore);

		// Released together with the account and the remaining widgets.
		Common.Util.Del<GameObject>(ref m_cachedGameObject);
        Common.Util.Del<UISprite>(ref m_sprBg);
        Common.Util.Del<Account>(ref m_cAccount);
        Common.Util.Del<UIButton>(ref m_guildInfoBtn);
	}
}
