using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class NetworkInstance : SingletonTemplate<NetworkInstance>
{
    // Fields
    private Dictionary<List<string>, PacketBase> m_dicPackets;
    private BaseDelegate.delegateFunc m_cDelegate; // C# implicitly initializes any reference type fields to null
    [HideInInspector]
    public UITimer m_cTimer_SailPoint;
    [HideInInspector]
    public int m_nRetryCount;
    public string m_strSessionID = string.Empty;
    public string m_strCertKey = string.Empty;
    public string m_strInitialVector = string.Empty;
    private UITimer m_cTimer_ActionPoint = new UITimer(UITimer.eTimerType.ACTION_POINT);
    
    /// <summary>
    /// Builds the URL-to-handler table, with every handler added as a component on m_gObj. Each
    /// call adds a new set of components and replaces the table. A handler's group holds its URLs,
    /// the request keys the screens send for it and the request names its own switch serves.
    /// </summary>
    public void Init(params object[] _arglist)
    {
        m_nRetryCount = 0;
        // The handlers live on this singleton's own object (nothing else sets m_gObj).
        m_gObj = gameObject;

        m_dicPackets = new Dictionary<List<string>, PacketBase>();

        List<string> listUrl;

        listUrl = new List<string>() { "game/login/session", "game/login/key/check", "game/login/account", "game/login/checksum" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "SL" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { PacketBase.ePACKET_API.PACKET_API_ACCOUNT_SIGNIN, PacketBase.ePACKET_API.PACKET_API_USER_INFO, PacketBase.ePACKET_API.PACKET_API_INIT, PacketBase.ePACKET_API.PACKET_API_SYNC_TIME });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketSession>());

        listUrl = new List<string>() { "game/account/info", "game/account/set/bgm", "game/account/set/effect", "game/account/set/push", "game/tutorial/mission" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "SERVER_TIME_PACKET" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "account/read", "account/refresh", "account/event/read" });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { DefineBase.SENDTYPE_REQ_ACCOUNTHAVE, DefineBase.SENDTYPE_REQ_ATTENDANCE, DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_EVENT], Protocol.Cmd.E_REQ_ATTENDANCE_TABLE });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketAccountInfo>());

        listUrl = new List<string>() { "game/account/set/tutorial", "game/account/speedTraining", "game/account/set/intro", "game/account/set/stamina", "game/account/set/battery", "game/account/set/gold", "game/account/set/banMsgConfirm", "game/account/set/pass", "game/account/set/level", "game/account/set/expedition", "game/account/set/expedition/result", "game/account/set/nextExpRecoveryTime", "game/account/set/tutorial/status", "game/account/showReconfirmCoupon" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "Common.setRepresentHero" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "Entry.php", "Cash_Use.php", "Gold_Use.php", "Stone_Use.php", "Action_Use.php", "Reward_Goods.php", "Ruby_Use.php", "AddFormation.php", "Status_Up.php", "HeroDetail.php", "Party_Change.php", "StageRecord.php", "AccountAction.php", "HeroRepresentChange.php", "PurchaseItem.php", "SalesChest.php" });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { Protocol.Cmd.E_REQ_REP_SET });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketAccountSetValues>());

        listUrl = new List<string>() { "game/character/change", "game/character/shapeDefaultSet", "game/character/statusPointUpgrade/use", "game/character/upgrade", "game/character/stat", "game/character/preciousStatus/upgrade" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "CHANGE_COSTUME", "GET_OTHER_USER_INFO", "REQ_EQUIP_JEWELRY", "REQ_EQUIP_EXPANSION_JEWELRY" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "Character.Info", "Character.OtherInfo", "Character.SetAttribute", "Character.JewelSlotOpen", "Character.JewelAdd", "Character.JewelClear" });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketCharacter>());

        listUrl = new List<string>() { "game/item/use", "game/item/sell", "game/item/compositeFind", "game/item/equip", "game/item/unequip", "game/item/addChance", "game/item/resetTime", "game/item/buyeMedal", "game/item/randomseid", "game/item/setOprion", "game/item/symbol/enchant", "game/item/symbol/high/up", "game/item/symbol/change/option", "game/item/symbol/option/confirm", "game/item/symbol/transcend", "game/item/symbol/sell"};
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "exSlotBuy" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { PacketBase.C2S_ITEM_BEFORE_EPICSWORD_DECOMPOSE_REQ, PacketBase.C2S_ITEM_BLOCK_MEDAL_COMPOSE_REQ, PacketBase.C2S_ITEM_COMPOSE_JEWEL_REQ, PacketBase.C2S_ITEM_COMPOSE_REMOVE_REQ, PacketBase.C2S_ITEM_COMPOSE_REQ, PacketBase.C2S_ITEM_ENCHANT_BULK_REQ, PacketBase.C2S_ITEM_ENCHANT_REQ, PacketBase.C2S_ITEM_EQUIP_ON_REQ, PacketBase.C2S_ITEM_INVEN_SLOT_INC_REQ, PacketBase.C2S_ITEM_OPTION_LOCK_SET_REQ, PacketBase.C2S_ITEM_OPTION_RE_RAND_REQ, PacketBase.C2S_ITEM_SUPER_ENCHANT_BULK_LEVELUP_REQ, PacketBase.C2S_ITEM_SUPER_ENCHANT_REQ, PacketBase.C2S_ITEM_SUPER_LEVELUP_REQ, PacketBase.C2S_ITEM_SUPER_LOCK_REQ, PacketBase.C2S_ITEM_TOPBAR_SLOT_CNT_INC_REQ, PacketBase.C2S_SMITHY_EVENT_IMPROVE_OPEN_REQ, PacketBase.C2S_SUPER_COIN_PLATE_REQ });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { PacketSpec.eRECV_ITEM_SELL_V110, NetWorkType.PACKET_STYPE.ITEMSERVICE.ITEM_SKILL_ABILITY_UP_REQ });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketItem>());

        listUrl = new List<string>() { "game/formation/vertical", "game/formation/vertical/set" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "Hero.Formation", "ProtocolG.CLGDeck_Choose" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "formation/update" });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketFomation>());

        listUrl = new List<string>() { "game/ingame/clear", "game/ingame/home", "game/ingame/flee", "game/ingame/give-up", "game/ingame/watch" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "receiveGatchaItem", "stageEndWin", "dailyRewardForOasis", "fortReqRankList", "useCharacter" });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { DefineBase.SENDTYPE_REQ_RAID_INFO, ResultCommand.STAGE_DATA_LOADING, ResultCommand.WEEK_RAID_DATA_LOADING, Common.Constants.SOCKET_PROCESS_SAVERAIDDATA });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketInGame>());

        listUrl = new List<string>() { "game/friend/recommend/list", "game/friend/list", "game/friend/request", "game/friend/requestcancel", "game/friend/revice", "game/friend/delete", "game/friend/favorite", "game/friend/batch", "game/friend/frilist/confirm", "game/friend/blocklist/confirm" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "SrReqReinforcementMember" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "friend/list", "friend/helper", "friend/decline", "friend/accept" });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketFriend>());

        listUrl = new List<string>() { "game/tid/product/list", "game/tid/buy/confirm" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "REQUEST_IAP_VERIFY_INFO", "REGIST_IN_APP_PURCHASE", "REQ_EVENT_PACKAGE_INFO" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { NetDefineMacro.PACKET_LOGIN_USER_LIST, NetDefineMacro.PACKET_BILLING_MARKET_SYNC });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketBilling>());

        listUrl = new List<string>() { "game/mail/request/list", "game/mail/request/order/list", "game/mail/request/upgrade", "game/mail/request/new/list", "game/mail/request/new/upgrade" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { ETCData.ReplaceXorString.c4d5095e2ff3f55c09cf831911e641ca0, ETCData.ReplaceXorString.ccfc610fee7ec5c18c809333cf5365c8b, ETCData.ReplaceXorString.c59b8cc5ed71de47a178cf98899bef4f7, ETCData.ReplaceXorString.c0f377aa4e1e8a97cd1ac8ba22e0928ce, ETCData.ReplaceXorString.cf6a3970a3bd576e72a91071a1c26676e });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketMail>());

        listUrl = new List<string>() { "game/achievement/change", "game/achievement/reward", "game/achievement/recent/change", "game/achievement/guide/event/change", "game/achievement/complete/event/change", "achievement/counting/completedgroup/list" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "IS_PacketHandler/RecvAchieveAllReward" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { Achieve.PACKET_ACHIEVE_REWARD, Achieve.PACKET_ACHIEVE_COMPLETE, Achieve.PACKET_ACHIEVE_INCREASE, Achieve.PACKET_ACHIEVE_LIST, Account.PACKET_ACCOUNT_HIDDENPIECE_INFO });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_ACQUIREMENT], Protocol.Cmd.E_REQ_ACHIEVEMENT_LIST });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketAchievement>());

        listUrl = new List<string>() { "game/book/conqueror/upgrade", "game/book/change/collection/type" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { H.ⲯʳ, H.ⲯʲ });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_COLLECTION] });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketBook>());

        listUrl = new List<string>() { "game/guild/create", "game/guild/possess/party", "game/guild/request", "game/guild/request/list", "game/guild/request/ok", "game/guild/request/reject", "game/guild/requestcancel", "game/guild/guild/list", "game/guild/kickout", "game/guild/setting", "game/guild/outmember", "game/guild/outguild", "game/guild/guildChat", "game/guild/recommend/list", "game/guild/front/set", "game/guild/withdraw/guild", "game/guildRaid/open", "game/guildRaid/start/wave", "game/guildRaid/finish/wave", "game/guildRaid/rank/list", "game/guildRaid/ing/list", "game/guildRaid/ready/gold", "game/guildRaid/setting","game/cooperation/open" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "GET_GUILD_LIST_GUILD", "LeaveGuild", "ReplyToJoinRequest", "ChangeGuildMaster" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { PacketStructures.ePacketType_Guild.ePACKET_C_1901, PacketStructures.ePacketType_Guild.ePACKET_C_1902, PacketStructures.ePacketType_Guild.ePACKET_C_1903, PacketStructures.ePacketType_Guild.ePACKET_C_1904, PacketStructures.ePacketType_Guild.ePACKET_C_1905, PacketStructures.ePacketType_Guild.ePACKET_C_1906, PacketStructures.ePacketType_Guild.ePACKET_C_1907, PacketStructures.ePacketType_Guild.ePACKET_C_1908, PacketStructures.ePacketType_Guild.ePACKET_C_1909, PacketStructures.ePacketType_Guild.ePACKET_C_1912, PacketStructures.ePacketType_Guild.ePACKET_C_1913, PacketStructures.ePacketType_Guild.ePACKET_C_1914, PacketStructures.ePacketType_Guild.ePACKET_C_1915, PacketStructures.ePacketType_Guild.ePACKET_C_1916, PacketStructures.ePacketType_Guild.ePACKET_C_1917, PacketStructures.ePacketType_Guild.ePACKET_C_1918, PacketStructures.ePacketType_Guild.ePACKET_C_1919, PacketStructures.ePacketType_Guild.ePACKET_C_1920, PacketStructures.ePacketType_Guild.ePACKET_C_1921, PacketStructures.ePacketType_Guild.ePACKET_C_1922, PacketStructures.ePacketType_Guild.ePACKET_C_1923, PacketStructures.ePacketType_Guild.ePACKET_C_1924, PacketStructures.ePacketType_Guild.ePACKET_C_1925 });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { DefineBase.COMMAND_GETLIST[(int)GETTYPE.GETTYPE_GUILD] });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketGuild>());

        listUrl = new List<string>() { "game/bossBattle/world/info", "game/bossBattle/myTown/info", "game/bossBattle/topDamage/info", "game/bossBattle/attackRecord/info" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { PacketDefine.LODResourceHandler.LOAD_RESOURCE, PacketDefine.LODResourceHandler.NIGHTWATCH });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { Protocol.Cmd.E_REQ_BUILDINGSTATE_MAINLOBBY });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketPersonalTown>());

        listUrl = new List<string>() { "game/shop/change", "game/shop/look", "game/shop/buy", "game/shop/equipment/list", "game/shop/precious/list", "game/shop/bundle/list", "game/shop/bundle/buy", "game/shop/limit/equipment/list", "game/shop/limit/equipment/buy", "game/shop/buy/stamina", "game/shop/limit/equipment/retimestart", "game/shop/relic/list", "game/shop/buy/relic" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "BUY_COSTUME", "NT_1107", "NT_1114", "NT_1115", "NT_1118", "NT_1121" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { AppConfig.PROTOCOL_SHOP_I_ACCESS, AppConfig.PROTOCOL_SHOP_I_BUY_PRODUCT, AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO, AppConfig.PROTOCOL_SHOP_I_GACHA, AppConfig.PROTOCOL_SHOP_I_GACHA_10, AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD, AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_BATTLEPOINT, AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO_10, AppConfig.PROTOCOL_SHOP_I_SOUL_POINT, AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_10, AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_LIST, AppConfig.PROTOCOL_SHOP_I_BUY_RAID, AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { Protocol.Cmd.E_REQ_SHOP_BUY_EVENT_TYPE_LIST });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketShop>());

        listUrl = new List<string>() { "game/rewardMission/list", "game/rewardmission/reward" };
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "RQ_ChecktutorialStep", "RQ_ChecktutorialReward" });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketTutorialReward>());

        listUrl = new List<string>() { "game/purgatory/start", "game/purgatory/clear", "game/purgatory/reset" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "charge", "recovery", "end" });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketDungeon>());

        listUrl = new List<string>() { "game/battle/upgrade", "game/battle/reward" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { Protocol.ARENA_FREE_JOIN, Protocol.ARENA_OPPONENT_INFO, Protocol.ARENA_JOIN });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketBattle>());

        listUrl = new List<string>() { "game/request/room/create", "game/request/room/enter" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "v1/invite/ids" });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketInvite>());

        listUrl = new List<string>() { "game/ordeal/sea/ready", "game/ordeal/sea/start", "game/ordeal/sea/clear", "game/ordeal/sea/timeover", "game/ordeal/sea/item", "game/ordeal/sea/item/available", "game/ordeal/sea/item/buy" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { PACKETNAME.OPEN_ORDEAL_DATA, PACKETNAME.OPEN_ORDEAL_SEA, PACKETNAME.BUY_ORDEAL_SEA_SAIL, PACKETNAME.ORDEAL_SEA_CHANGE_USER, PACKETNAME.OPEN_ORDEAL_HERO, PACKETNAME.ORDEAL_SEA_BOSS_SWEEP, PACKETNAME.CHANGE_ORDEAL_SEA_SHIP });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { ResultCommand.ORDEAL_SEA_PLAY_READY, NetworkConstants.ePACKET_TYPE.ORDEALSEA_END_SEND });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketOrdealSea>());

        listUrl = new List<string>() { "ranking/myInfo", "ranking/fighting/power", "ranking/character/level", "ranking/infinity/purgatory", "ranking/conqueror", "ranking/gradeRanking" };
        // The ranking handler has its URL attribute set before it is registered, so it is
        // configured before any send can reach it.
        Packet_Ranking packet_Ranking = m_gObj.AddComponent<Packet_Ranking>();
        packet_Ranking.m_ePacketAttribute = ePACKET_URL_ATTRIBUTE.FENRETO;
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { Global.strFenretoRankingAPIPathByRank, Global.strFenretoRankingAPIPathByRankWeek, Global.strFenretoRankingAPIPathByRankMon, Global.strFenretoRankingAPIPathByMyRank, Global.strFenretoRankingAPIPathByMyRankWeek, Global.strFenretoRankingAPIPathByMyRankMon });
        m_dicPackets.Add(listUrl, packet_Ranking);

        listUrl = new List<string>() { "game/fenretocash/charge/confirm", "game/fenretocash/buy/write", "game/fenretocash/buy/confirm" };
        // The same applies here, with the log attribute.
        Packet_FenretoLog packet_FenretoLog = m_gObj.AddComponent<Packet_FenretoLog>();
        packet_FenretoLog.m_ePacketAttribute = ePACKET_URL_ATTRIBUTE.FENRETO_LOG;
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { Global.strFenretoLogAPIPathByJDBC, Global.strFenretoLogAPIPathByRARA, Global.strFenretoLogAPIPathByRealATT });
        m_dicPackets.Add(listUrl, packet_FenretoLog);

        listUrl = new List<string>() { "game/arena/open", "game/arena/buy", "game/guildRaid/arena/open","game/cooperation/arena/open", "game/arena/history" , "game/arena/me/check", "game/arena/me/set"};
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "ArenaRankingListReq", "ArenaHallOfFameListReq", "ArenaPlayerListReq", "ArenaSasonRewardReq", "get_arena_matchings", "get_arena_free_join_cnt_info", "get_arena_ranking_join_info", "SrReqArenaRankBattle", "SrReqArenaFreeMatching", "SrSetArenaDeck", "Arena.Formation", "CS_SetUserFootHold", "CS_SetUserFootHold_Score", "CS_GetRankingInfoList" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { NetPacket.REQ_ARENA_INFO, NetPacket.REQ_ARENA_RANK_END });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { ResultCommand.ARENA_PLAY_READY, ResultCommand.ARENA_RANKING_READY_GAME });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketArena>());

        listUrl = new List<string>() { "game/hero/house/info", "game/hero/house/gold", "game/hero/house/medal", "game/hero/house/diamond", "game/hero/house/defence/set" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { REQ.ON_HERO_HOUSE_LIST, REQ.ON_CHARACTER_TRAINING, REQ.ON_CHARACTER_TRAINING_RESULT, REQ.ON_CHARACTER_TRAINING_CANCLE, REQ.ON_CHARACTER_TRAINING_INSTANT_SUCCESS });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { Protocol.Cmd.E_REQ_HERO_BUILD_INFO });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketHeroHouse>());

        listUrl = new List<string>() { "infinityTower/info", "infinityTower/history", "infinityTower/start", "infinityTower/wave/start", "infinityTower/wave/end", "infinityTower/retire" } ;
        // The request keys the screens send for this handler.
        listUrl.AddRange(new string[] { "INGAME_END_LOG" });
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { "v1/infinitytower/info", "v1/infinitytower/stage_reset", "v1/infinitytower/clear_reward" });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { ResultCommand.INFINITY_TOWER_READY_GAME });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketInfinityTower>());

        listUrl = new List<string>() { "defence/home", "defence/attack/stage", "defence/attack/defence", "defence/attack/clear", "defence/attack/fail", "defence/attack/giveup", "defence/op/reset", "defence/op/set", "defence/op/rankingSet", "defence/op/rankingInfo", "defence/op/use", "defence/op/recommend", "defence/op/recommendBonus" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { PacketBase._packetdef.PKDEF_DEFENCE_MODE_ENTER, PacketBase._packetdef.PKDEF_DEFENCE_REWARD, PacketBase._packetdef.PKDEF_DEFENCE_END });
        // The request keys other screens send for this handler, by their constants.
        listUrl.AddRange(new string[] { ResultCommand.DEFENCE_RAID_READY_GAME });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketDefence>());
        
        listUrl = new List<string>() { "achievement/log/week", "achievement/log/search", "achievement/log/check", "achievement/log/checkInfo" };
        // The request names the handler itself serves.
        listUrl.AddRange(new string[] { NetCmd.CMD_STR_ACHIEVE_GUIDE_LIST, NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE, NetCmd.CMD_STR_ACHIEVE_GUIDE_REWARD });
        m_dicPackets.Add(listUrl, m_gObj.AddComponent<PacketAchieveGuide>());

        // The action point timer is started here, but Update ticks it from the first frame whether
        // or not Init has run.
        m_cTimer_ActionPoint.Init();

        listUrl = null;
        
        GC.Collect();
    }

    /// <summary>
    /// A URL that is in no group, or a call before Init, is dropped with no error or callback.
    /// </summary>
    public void sendPacket(string _packetKey, params object[] _arglist)
    {
        if (m_dicPackets == null)
            return;

        string strExistKey = string.Empty;
        foreach (var item in m_dicPackets)
        {
            strExistKey = string.Empty;
            // List.Find returns null when no path matches, and that null is the only "not found"
            // signal used below.
            strExistKey = item.Key.Find(_str => _str == _packetKey);
            if (strExistKey != null)
            {
                // The handler's send runs one frame later, not inside this call.
                StartCoroutine(CoroutineSendPacket(item.Key, _packetKey, _arglist));
                return;
            }
        }
    }

    /// <summary>
    /// Returns null when no group holds the URL. Unlike the other lookups, it does not check for a
    /// table that Init has not built.
    /// </summary>
    public PacketBase getPacketBase(string _packetKey)
    {
        string strExistKey = string.Empty;
        foreach (var item in m_dicPackets)
        {
            strExistKey = item.Key.Find(_str => _str == _packetKey);
            if (strExistKey != null)
            {
                return m_dicPackets[item.Key];
            }
        }
        return null;
    }

    /// <summary>
    /// The yield delays the handler call by one frame, and _listKey must be the same list instance
    /// that is stored as the key.
    /// </summary>
    IEnumerator CoroutineSendPacket(List<string> _listKey, string _key, params object[] _arglist)
    {
        yield return null;

        this.m_dicPackets[_listKey].sendPacket(_key, _arglist);
    }

    /// <summary>
    /// This one applies at once and accepts null. The success and fail setters wait a frame and
    /// ignore null.
    /// </summary>
    public void SetErrorDelegate(string _packetKey, BaseDelegate.delegateFunc _dgErrorFunc = null)
    {
        if (m_dicPackets == null)
            return;

        string strExistKey = string.Empty;
        foreach (var item in m_dicPackets)
        {
            strExistKey = string.Empty;
            strExistKey = item.Key.Find(_str => _str == _packetKey);
            if (strExistKey != null)
            {
                m_dicPackets[item.Key].SetErrorDelegate(_dgErrorFunc);
                return;
            }
        }
    }
    /// <summary>
    /// The delegate is stored one frame later, so it replaces the handler's success callback only
    /// from then on.
    /// </summary>
    public void setSuccessDelegate(string _packetKey, BaseDelegate.delegateFunc _func)
    {
        StartCoroutine(successDelegate(_packetKey, _func));
    }

    IEnumerator successDelegate(string _packetKey, BaseDelegate.delegateFunc _func)
    {
        yield return null;

        if (m_dicPackets == null)
            yield break;

        // A null callback is ignored, so this cannot clear a callback that is already set.
        if (_func == null)
            yield break;

        string strExistKey = string.Empty;
        foreach (var item in m_dicPackets)
        {
            strExistKey = string.Empty;
            strExistKey = item.Key.Find(_str => _str == _packetKey);
            if (strExistKey != null)
            {
                m_dicPackets[item.Key].m_dgProcessSuccessFunc = _func;
                break;
            }
        }
    }

    /// <summary>
    /// This waits one frame and ignores null, the same as setSuccessDelegate.
    /// </summary>
    public void setFailDelegate(string _packetKey, BaseDelegate.delegateFunc _func)
    {
        StartCoroutine(failDelegate(_packetKey, _func));
    }

    IEnumerator failDelegate(string _packetKey, BaseDelegate.delegateFunc _func)
    {
        yield return null;

        if (m_dicPackets == null)
            yield break;

        if (_func == null)
            yield break;

        string strExistKey = string.Empty;
        foreach (var item in m_dicPackets)
        {
            strExistKey = string.Empty;
            strExistKey = item.Key.Find(_str => _str == _packetKey);
            if (strExistKey != null)
            {
                m_dicPackets[item.Key].m_dgProcessFailFunc = _func;
                break;
            }
        }
    }

    private void Update()
    {
        m_cTimer_ActionPoint.UpdateTimer();
        if (null != m_cTimer_SailPoint)
            m_cTimer_SailPoint.UpdateTimer();
    }

    /// <summary>
    /// True only when the URL's group handler has a current SendPacketURL whose last segment equals
    /// the last segment of _strPacketUrl. For example, a pending "game/account/set/bgm" checked
    /// against "game/account/info" gives "bgm" against "info", which is false.
    /// </summary>
    public bool IsWaitingPacket(string _strPacketUrl)
    {
        if (m_dicPackets == null)
            return false;

        string strExistKey = string.Empty;
        foreach (var item in m_dicPackets)
        {
            strExistKey = string.Empty;
            strExistKey = item.Key.Find(_str => _str == _strPacketUrl);
            if (strExistKey != null)
            {
                // A handler with no current URL falls through, and the loop goes on to the
                // remaining groups.
                if (m_dicPackets[item.Key].SendPacketURL != null)
                {
                    string[] urlArray_Origin = m_dicPackets[item.Key].SendPacketURL.Split('/');
                    string[] urlArray = _strPacketUrl.Split('/');
                    if (urlArray_Origin != null && urlArray != null)
                        return urlArray_Origin[urlArray_Origin.Length - 1].Equals(urlArray[urlArray.Length - 1]);
                }
            }
        }
        return false;
    }
    /// <summary>
    /// On quit, the token flag is raised, the logout log is sent, and then the table is emptied.
    /// </summary>
    void OnApplicationQuit()
    {
        // The flag is written only when it is unset or 0, so any other stored value is kept.
        if (PlayerPrefs.GetInt("DELETE_TOKEN", 0) == 0)
            PlayerPrefs.SetInt("DELETE_TOKEN", 1);

        // The logout is sent before the table is cleared. It does not depend on m_dicPackets, so
        // it runs even if Init never ran.
        SendLog.SL_LogOut();

        if (m_dicPackets == null)
            return;

        foreach (var item in m_dicPackets)
        {
            // Emptying each key list makes every later lookup miss, even through a reference to
            // the list that is still held.
            item.Key.Clear();
        }
        m_dicPackets.Clear();

    }
}
