/// <summary>
/// Holds the network names the client shares, all as public static strings grouped by prefix: game
/// and channel codes, STR_ names, PACKET_ names in blocks by feature, and N_PACKET_ names under the
/// game server comment. No field has an initializer or is readonly, so each one reads as null until
/// some code assigns it. Any code can reassign any field at any time, and the change is seen
/// process-wide. The class is static, so it is used only through its type name and is never
/// instantiated.
/// </summary>
public static class DefineNet
{
    /// <summary>
    /// These three identifiers are independent fields, so assigning STRING_GAMECODE does not fill
    /// STRING_GAME_CONST_NAME or CHANNEL_CODE. Null and empty are different values here, though
    /// string.IsNullOrEmpty treats both as missing.
    /// </summary>
    public static string STRING_GAMECODE;
    public static string STRING_GAME_CONST_NAME;
    public static string CHANNEL_CODE;
    /// <summary>
    /// The STR_ group holds eight names. The three STR_CONTENT_TYPE_ value fields sit beside
    /// STR_CONTENT_TYPE as separate strings; nothing here links them or chooses one, so a caller
    /// gets whichever field it reads. A field that is still null counts as empty when concatenated,
    /// so "x" + STR_SESSION_ID yields "x" instead of throwing.
    /// </summary>
    public static string STR_CONNECTION;
    public static string STR_ACCEPT;
    public static string STR_CONTENT_TYPE;
    public static string STR_CONTENT_TYPE_VALUE;
    public static string STR_CONTENT_TYPE_CIPHERVALUE;
    public static string STR_SESSION_ID;
    public static string STR_CERT_KEY;
    public static string STR_CONTENT_TYPE_N_LOG_VALUE;
    /// <summary>
    /// PACKET_ names run in blocks by the word after the prefix: SESSION, ACCOUNT, CHARACTER, ITEM,
    /// FORMATION, GAME, FRIEND, BILLING, MAIL, ACHIEVE, GUILD, BOOK, PERSONAL_TOWN, SHOP and
    /// TUTORIAL. No field has an initializer, so moving or adding a field within a block changes no
    /// value.
    /// </summary>
    public static string PACKET_SESSION_START;
    public static string PACKET_SESSION_LIST;
    public static string PACKET_SESSION_WITHDRAW;
    public static string PACKET_SESSION_TIME;
    public static string PACKET_ACCOUNT_INFO;
    public static string PACKET_ACCOUNT_HAVE_INFO;
    public static string PACKET_ACCOUNT_REFRESH_INFO;
    public static string PACKET_ACCOUNT_ATTENDANCE_LIST;
    public static string PACKET_ACCOUNT_SET_NICKNAME;
    public static string PACKET_ACCOUNT_ADD_CASH;
    public static string PACKET_ACCOUNT_ADD_GOLD;
    public static string PACKET_ACCOUNT_ADD_ACTION;
    public static string PACKET_ACCOUNT_SET_COMMUNITY;
    public static string PACKET_ACCOUNT_SET_HONOR;
    public static string PACKET_ACCOUNT_SET_SPIRIT;
    public static string PACKET_ACCOUNT_INCREASE_SLOTCOUNT;
    public static string PACKET_ACCOUNT_REPRESENT_CHAR;
    public static string PACKET_ACCOUNT_OTHERINFO;
    public static string PACKET_ACCOUNT_ATTENDANCE_GET;
    public static string PACKET_ACCOUNT_FORMATION_BATTLE;
    public static string PACKET_ACCOUNT_EVENT_LIST;
    public static string PACKET_ACCOUNT_OPEN_CHAPTER;
    public static string PACKET_ACCOUNT_ADD_EXP;
    public static string PACKET_ACCOUNT_DECK_UPDATE;
    public static string PACKET_ACCOUNT_DECK_CHANGE;
    public static string PACKET_ACCOUNT_SET_STAGE_FORMATION;
    public static string PACKET_CHARACTER_INFO;
    public static string PACKET_CHARACTER_OTHER_INFO;
    public static string PACKET_CHARACTER_SETATTRIBUTE;
    public static string PACKET_CHARACTER_JEWELSLOTOPEN;
    public static string PACKET_CHARACTER_JEWELADD;
    public static string PACKET_CHARACTER_JEWELCLEAR;
    public static string PACKET_ITEM_CREATE;
    public static string PACKET_ITEM_EQUIP_ITEMS;
    public static string PACKET_ITEM_EQUIP;
    public static string PACKET_ITEM_SELL;
    public static string PACKET_ITEM_ENCHANT;
    public static string PACKET_ITEM_UPGRADE;
    public static string PACKET_ITEM_CRAFT;
    public static string PACKET_ITEM_CRAFT_RETRY;
    public static string PACKET_ITEM_CRAFT_COUNT_RESET;
    public static string PACKET_ITEM_CRAFT_JEWEL;
    public static string PACKET_ITEM_SKILL_COMPOSE;
    public static string PACKET_ITEM_EQUIP_ATTR;
    public static string PACKET_ITEM_POLISH;
    public static string PACKET_ITEM_POLISH_RETRY;
    public static string PACKET_ITEM_POLISH_RESTORE;
    public static string PACKET_ITEM_BUY_COSTUME;
    public static string PACKET_ITEM_EQUIP_COSTUME;
    public static string PACKET_ITEM_SKILL_LEVEL_UP;
    public static string PACKET_FORMATION_LIST;
    public static string PACKET_FORMATION_INCREASELEVEL;
    public static string PACKET_GAME_START;
    public static string PACKET_GAME_END;
    public static string PACKET_GAME_REVIVAL;
    public static string PACKET_GAME_SUPPORT;
    public static string PACKET_GAME_REWARD;
    public static string PACKET_FRIEND_REQUEST;
    public static string PACKET_FRIEND_REQUEST_LIST;
    public static string PACKET_FRIEND_REQUEST_ACCEPT;
    public static string PACKET_FRIEND_REQUEST_REJECT;
    public static string PACKET_FRIEND_RECOMMEND;
    public static string PACKET_FRIEND_LIST;
    public static string PACKET_FRIEND_DELETE;
    public static string PACKET_FRIEND_FIND;
    public static string PACKET_FRIEND_INFO;
    public static string PACKET_FRIEND_PROVIDE_POINT;
    public static string PACKET_BILLING_REGISTER;
    public static string PACKET_BILLING_VERIFY;
    public static string PACKET_MAIL_RECV;
    public static string PACKET_MAIL_RECV_ALL;
    public static string PACKET_MAIL_SELECT;
    public static string PACKET_MAIL_DELETE;
    public static string PACKET_MAIL_LIST;
    /// <summary>
    /// These five ACHIEVE_ names are separate fields from the three ACHIEVE_GUIDE_ names near the
    /// end of the class, and assigning one set does not assign the other.
    /// </summary>
    public static string PACKET_ACHIEVE_REWARD;
    public static string PACKET_ACHIEVE_UPDATE;
    public static string PACKET_ACHIEVE_CLEAR;
    public static string PACKET_ACHIEVE_LIST;
    public static string PACKET_ACHIEVE_REWARD_ALL;
    public static string PACKET_GUILD_CREATE;
    public static string PACKET_GUILD_LIST;
    public static string PACKET_GUILD_MEMBER_LIST;
    public static string PACKET_GUILD_JOIN_REQUEST;
    public static string PACKET_GUILD_JOIN_REQUEST_LIST;
    public static string PACKET_GUILD_JOIN_RESPONSE;
    public static string PACKET_GUILD_JOIN_MINE_LIST;
    public static string PACKET_GUILD_JOIN_MINE_DELETE;
    public static string PACKET_GUILD_MY_GUILD;
    public static string PACKET_GUILD_SET_FORMATION;
    public static string PACKET_GUILD_GET_FORMATION;
    public static string PACKET_GUILD_INTRO_UPDATE;
    public static string PACKET_GUILD_NOTICE_UPDATE;
    public static string PACKET_GUILD_BANISH;
    public static string PACKET_GUILD_DELETE;
    public static string PACKET_GUILD_INFO;
    public static string PACKET_GUILD_AUTOJOIN;
    public static string PACKET_GUILD_PUBLICIZE;
    public static string PACKET_GUILD_MEMBER_GRADE;
    public static string PACKET_GUILD_ATTENDANCE;
    public static string PACKET_GUILD_MANDATE;
    public static string PACKET_GUILD_FIND_GUILDNAME;
    public static string PACKET_GUILD_FIND_USERNAME;
    public static string PACKET_GUILD_LOG_CHAT_ADD;
    public static string PACKET_GUILD_LOG_CHAT_GET;
    public static string PACKET_BOOK_LIST;
    public static string PACKET_BOOK_REWARED;
    public static string PACKET_PERSONAL_TOWN_PRODUCT_GET;
    public static string PACKET_PERSONAL_TOWN_BUFF_GET;
    public static string PACKET_PERSONAL_TOWN_ADD_MATERIAL;
    public static string PACKET_PERSONAL_TOWN_LIST;
    public static string PACKET_SHOP_LIST_SOUL;
    public static string PACKET_SHOP_LIST_SOUL_UPDATE;
    public static string PACKET_SHOP_BUY_SOUL;
    public static string PACKET_SHOP_BUY_SUMMON;
    public static string PACKET_SHOP_BUY_SUMMON_FREE;
    public static string PACKET_SHOP_BUY_KEY;
    public static string PACKET_SHOP_BUY_GOLD;
    public static string PACKET_SHOP_BUY_GUILD;
    public static string PACKET_SHOP_BUY_RAID;
    public static string PACKET_SHOP_BUY_BATTLE;
    public static string PACKET_SHOP_CASHSHOP_REFRESH;
    public static string PACKET_SHOP_EVENTSHOP_INFO;
    public static string PACKET_SHOP_BUY_CONTINUE;
    public static string PACKET_SHOP_BUY_LIMIT;
    public static string PACKET_SHOP_GET_GROWTH;
    public static string PACKET_TUTORIAL_REWARD;
    public static string PACKET_TUTORIAL_REWARD_SHOP;
    
    /// <summary>
    /// The mode-specific names start after the blank line: weekly dungeon, battle, arena, invite,
    /// ordeal and hero house. The weekly dungeon and battle blocks each pair an ENABLE or INFO name
    /// with START and END. While one of these fields is still null, comparing it with == against
    /// any non-null string gives false.
    /// </summary>
    public static string PACKET_DUNGEON_WEEK_ENABLE;
    public static string PACKET_DUNGEON_WEEK_START;
    public static string PACKET_DUNGEON_WEEK_END;
    public static string PACKET_BATTLE_INFO;
    public static string PACKET_BATTLE_START;
    public static string PACKET_BATTLE_END;
    public static string PACKET_ARENA_INFO;
    public static string PACKET_ARENA_RANK;
    public static string PACKET_ARENA_RANKHONOR;
    public static string PACKET_ARENA_MATCHLIST;
    public static string PACKET_ARENA_START;
    public static string PACKET_ARENA_END;
    public static string PACKET_ARENA_REWARD;
    public static string PACKET_INVITE_INVITE;
    public static string PACKET_INVITE_ALREADYLIST;
    public static string PACKET_ORDEAL_INFO;
    public static string PACKET_ORDEAL_START;
    public static string PACKET_ORDEAL_END;
    public static string PACKET_ORDEAL_GUILDMEMBER;
    public static string PACKET_ORDEAL_SHIP_UPGRADE;
    public static string PACKET_ORDEAL_AUTO_START;
    public static string PACKET_ORDEAL_STAGE_INFO;
    public static string PACKET_HERO_HOUSE_INFO;
    public static string PACKET_HERO_HOUSE_START;
    public static string PACKET_HERO_HOUSE_END_BY_CASH;
    public static string PACKET_HERO_HOUSE_REWARD;
    public static string PACKET_HERO_HOUSE_CANCEL;

    /// <summary>
    /// The infinity tower names repeat the INFO, START, END triple of the battle block and add no
    /// other operation.
    /// </summary>
    public static string PACKET_INFINITY_TOWER_INFO;
    public static string PACKET_INFINITY_TOWER_START;
    public static string PACKET_INFINITY_TOWER_END;

    /// <summary>
    /// The defence block repeats the same triple. These are static fields, not const, so a switch
    /// cannot use them as case labels, and a received name can only be matched against them with if
    /// or == tests.
    /// </summary>
    public static string PACKET_DEFENCE_INFO;
    public static string PACKET_DEFENCE_START;
    public static string PACKET_DEFENCE_END;

    //더보기 게이트 가이드
    public static string PACKET_ACHIEVE_GUIDE_LIST;
    /// <summary>
    /// UPDATE and REWARD complete the guide trio begun by the list name under the comment above.
    /// </summary>
    public static string PACKET_ACHIEVE_GUIDE_UPDATE;
    public static string PACKET_ACHIEVE_GUIDE_REWARD;

    //==================================
    //Game Server PacketDefine
    public static string N_PACKET_USE_DEV;
    /// <summary>
    /// N_PACKET_USE_REAL sits beside N_PACKET_USE_DEV as two separate strings. Nothing in this
    /// class selects one of them, so the code that reads them decides which applies. The N_PACKET_
    /// names that follow cover ranking and log operations.
    /// </summary>
    public static string N_PACKET_USE_REAL;
    public static string N_PACKET_RANKING_SCOREINFO;
    public static string N_PACKET_RANKING_GLOBALLIST;
    public static string N_PACKET_RANKING_GLOBALINFO;
    public static string N_PACKET_RANKING_FRIEND_LIST;
    public static string N_PACKET_RANKING_CLANINFO;
    public static string N_PACKET_RANKING_ACCOUNT_LIST;
    public static string N_PACKET_LOG_REG_UPDATE;
    public static string N_PACKET_LOG_INQUIRY;
    public static string N_PACKET_LOG_INFOLIST;

    /// <summary>
    /// N_PACKET_PUSH stands apart after a blank line but keeps the same rules: mutable, shared and
    /// null until assigned.
    /// </summary>
    public static string N_PACKET_PUSH;
}
