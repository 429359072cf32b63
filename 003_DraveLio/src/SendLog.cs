/*
 * Turns each game event into one NMLog.SendGameLog call: every SL_ method passes a log id, a
 * detail id and its own arguments to Send. Send converts each argument with ToLogValue, keys it by
 * its one-based position and tags the log with the player's user sequence from UserInfo. An SL_
 * method's parameter order therefore fixes the value_N key each field lands under, so reordering
 * or inserting a parameter shifts every later key. SL_FB_Purchases and SendEventLog skip Send and
 * go to the native Facebook purchase log and to GoogleAnalyticsManager.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sends the game's event logs to the log server through the SDK (NMLog.SendGameLog): each SL_
/// method is one log (eLOG_ID and eLOG_DETAIL_ID) whose values are numbered in call order
/// ("value_1", "value_2", ...), sent for the signed-in player.
/// </summary>
public static class SendLog
{
	/// <summary>
	/// Where a soul armor was obtained.
	/// </summary>
	public enum EGETWAY
	{
		/// <summary>
		/// SL_GetSoulArmor takes the way as a plain int, so callers cast these values and value_1
		/// then carries 1 or 2.
		/// </summary>
		ENCHANT = 1,
		SLOT_EXTEND = 2,
	}

	/// <summary>
	/// Items obtained through a message box.
	/// </summary>
	public enum getItem
	{
		MessageBox = 5,
	}

	/// <summary>
	/// The content the heroes are used in.
	/// </summary>
	public enum USE_CHARACTER_MODE
	{
		/// <summary>
		/// SL_UseCharacter passes this enum, and ToLogValue turns it into its number, so ArenaRank
		/// is logged as 4.
		/// </summary>
		Adventure = 1,
		Raid = 2,
		ArenaFree = 3,
		ArenaRank = 4,
	}

	/// <summary>
	/// Sends one log with its values numbered in order.
	/// </summary>
	private static void Send(eLOG_ID _eLogID, eLOG_DETAIL_ID _eDetailID, params object[] _arrValues)
	{
		// A call with no values gives an empty params array, so the loop adds nothing and the
		// dictionary stays empty. Three values give value_1, value_2 and value_3.
		Dictionary<string, object> dic = new Dictionary<string, object>();
		if (_arrValues != null)
		{
			for (int i = 0; i < _arrValues.Length; ++i)
				dic.Add(string.Format("value_{0}", i + 1), ToLogValue(_arrValues[i]));
		}

		// With no UserInfo instance, the log is still sent, with an empty player sequence.
		UserInfo cUserInfo = UserInfo.getInstance();
		string strPcSeq = (cUserInfo != null) ? cUserInfo.userSequnce().ToString() : string.Empty;
		NMLog.SendGameLog((int)_eLogID, (int)_eDetailID, strPcSeq, dic);
	}

	/// <summary>
	/// Numbers, text and flags go as they are; anything else as its text (or empty).
	/// </summary>
	private static object ToLogValue(object _obj)
	{
		// A null value still gets its key (as an empty string), so later values keep their
		// numbers, e.g. SL_MailRecv without an item still sends value_2.
		if (_obj == null)
			return string.Empty;
		// Types not listed here, such as byte, uint or decimal, fall through to ToString and are
		// sent as text.
		if (_obj is int || _obj is long || _obj is short || _obj is float || _obj is double || _obj is bool || _obj is string)
			return _obj;
		// A boxed enum is not an int, so it reaches this check; SL_InGameRevival's cost type is
		// sent as its number.
		if (_obj is Enum)
			return Convert.ToInt32(_obj);
		// A char is sent as a one-letter string, not as its numeric code.
		if (_obj is char)
			return _obj.ToString();
		// Collections are logged only by their size, so a mail list of three entries sends 3, not
		// its contents.
		if (_obj is ICollection)
			return ((ICollection)_obj).Count;
		// Other objects, such as the mail or item objects, send whatever their ToString returns.
		return _obj.ToString();
	}

	public static string GetServerZone()
	{
		// Returns SDKManager's SDK_ZONE field, which starts as "LIVE".
		return SDKManager.getInstance.SDK_ZONE;
	}

	/// <summary>
	/// An analytics event (not a game log).
	/// </summary>
	public static void SendEventLog(string _strEvent)
	{
		// The category is always "SendLog", and the event text is the action.
		SingletonTemplate<GoogleAnalyticsManager>.Instance.LogEvent("SendLog", _strEvent);
	}

	// Account
	public static void SL_Join()		{ Send(eLOG_ID.ACCOUNT, eLOG_DETAIL_ID.ACCOUNT_JOIN); }
	/// <summary>
	/// Account logs carry no values, so their dictionary is empty.
	/// </summary>
	public static void SL_LogIn()		{ Send(eLOG_ID.ACCOUNT, eLOG_DETAIL_ID.ACCOUNT_LOGIN); }
	public static void SL_LogOut()		{ Send(eLOG_ID.ACCOUNT, eLOG_DETAIL_ID.ACCOUNT_LOGOUT); }
	public static void SL_AppStart()	{ Send(eLOG_ID.ACCOUNT, eLOG_DETAIL_ID.ACCOUNT_APP_START); }

	// Billing
	public static void SL_CashCharge(params object[] _arrValues)	{ Send(eLOG_ID.BILLING, eLOG_DETAIL_ID.BILLING_CASH_CHARGE, _arrValues); }
	public static void SL_CashExchange(params object[] _arrValues)	{ Send(eLOG_ID.BILLING, eLOG_DETAIL_ID.BILLING_CASH_EXCHANGE, _arrValues); }
	/// <summary>
	/// The single int becomes value_1.
	/// </summary>
	public static void SL_FirstMonthly(int _nFirstMonthly)			{ Send(eLOG_ID.BILLING, eLOG_DETAIL_ID.BILLING_FIRST_MONTHLY, _nFirstMonthly); }
	/// <summary>
	/// A purchase reported to Facebook's app events (amount as the store gives it, in text).
	/// </summary>
	public static void SL_FB_Purchases(string _strItemId, string _strAmount, string _strCurrency)
	{
		float fAmount;
		// On a failed parse, fAmount stays 0 and the purchase is logged as 0. With the invariant
		// culture, "4.99" parses on any device, but "4,99" fails.
		float.TryParse(_strAmount, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out fAmount);
		NativeUtils.facebookPurchaseLog(fAmount, _strCurrency, _strItemId);
	}

	// In game
	public static void SL_InGameStart()							{ Send(eLOG_ID.INGAME, eLOG_DETAIL_ID.INGAME_GAME_START); }
	public static void SL_TutorialStart(int _nTutorial)			{ Send(eLOG_ID.INGAME, eLOG_DETAIL_ID.INGAME_TUTORIAL_START, _nTutorial); }
	/// <summary>
	/// value_1 is the tutorial number and value_2 the result char as a string.
	/// </summary>
	public static void SL_TutorialEnd(int _nTutorial, char _cResult) { Send(eLOG_ID.INGAME, eLOG_DETAIL_ID.INGAME_TUTORIAL_END, _nTutorial, _cResult); }
	public static void SL_InGameRevival(COMMONTYPE.eCOSTTYPE _eCostType, int _nCost) { Send(eLOG_ID.INGAME, eLOG_DETAIL_ID.INGAME_GAME_REVIVAL, _eCostType, _nCost); }

	// Items
	public static void SL_ItemBuy(params object[] _arrValues)		{ Send(eLOG_ID.ITEM, eLOG_DETAIL_ID.ITEM_BUY, _arrValues); }
	public static void SL_ItemSell(string _strType, int _nCost)		{ Send(eLOG_ID.ITEM, eLOG_DETAIL_ID.ITEM_SELL, _strType, _nCost); }
	public static void SL_ItemUpgrade(params object[] _arrValues)	{ Send(eLOG_ID.ITEM, eLOG_DETAIL_ID.ITEM_UPGRADE, _arrValues); }
	/// <summary>
	/// The values are numbered in the order the caller passes them.
	/// </summary>
	public static void SL_ItemPolishing(params object[] _arrValues)	{ Send(eLOG_ID.ITEM, eLOG_DETAIL_ID.ITEM_UPGRADE, _arrValues); }
	/// <summary>
	/// _cMail is sent as a count if it is a collection, and otherwise as its text.
	/// </summary>
	public static void SL_GetGrowth(int _nStep, object _cMail)		{ Send(eLOG_ID.ITEM, eLOG_DETAIL_ID.ITEM_GROWTH, _nStep, _cMail); }
	public static void SL_GetSoulArmor(int _nWay, object _cItem, object _cEquipment) { Send(eLOG_ID.GAME_USAGE, eLOG_DETAIL_ID.GAME_USAGE_SOUL_ARMOR, _nWay, _cItem, _cEquipment); }
	public static void SL_CostumeBuy(object _cCostume)				{ Send(eLOG_ID.COSTUME, eLOG_DETAIL_ID.COSTUME_BUY, _cCostume); }
	public static void SL_AccountBalance(params object[] _arrValues) { Send(eLOG_ID.ACCOUNT_BALANCE, eLOG_DETAIL_ID.ACCOUNT_BALANCE, _arrValues); }

	// Missions, attendance, mail, events
	public static void SL_Mission(params object[] _arrValues)		{ Send(eLOG_ID.MISSION, eLOG_DETAIL_ID.MISSION_MISSION, _arrValues); }
	public static void SL_Attendance(object _cMailList)				{ Send(eLOG_ID.EVENT_ATTENDANCE, eLOG_DETAIL_ID.EVENT_ATTENDANCE, _cMailList); }
	/// <summary>
	/// When the item is left out, its default null becomes an empty value_2.
	/// </summary>
	public static void SL_MailRecv(object _cMail, object _cItem = null)	{ Send(eLOG_ID.MAIL, eLOG_DETAIL_ID.MAIL_RECV, _cMail, _cItem); }
	public static void SL_EventCoupon(object _cMailList, string _strCoupon) { Send(eLOG_ID.EVENT, eLOG_DETAIL_ID.EVENT_COUPON, _cMailList, _strCoupon); }
	public static void SL_EventLogin(object _cMailList)				{ Send(eLOG_ID.EVENT, eLOG_DETAIL_ID.EVENT_LOGIN, _cMailList); }

	// Raid, arena, contents
	public static void SL_RaidStart()								{ Send(eLOG_ID.RAID, eLOG_DETAIL_ID.RAID_START); }
	/// <summary>
	/// value_1 is the account object's text; cash use and value follow as value_2 and value_3.
	/// </summary>
	public static void SL_FreeArenaStart(object _cAccount, int _nUseCash, int _nValue) { Send(eLOG_ID.ARENA, eLOG_DETAIL_ID.ARENA_FREE_START, _cAccount, _nUseCash, _nValue); }
	/// <summary>
	/// The free arena end sends four values, with the point in value_4. The ranked arena end below
	/// sends only three.
	/// </summary>
	public static void SL_FreeArenaEnd(object _cAccount, int _nWin, int _nPlayTime, int _nPoint) { Send(eLOG_ID.ARENA, eLOG_DETAIL_ID.ARENA_FREE_END, _cAccount, _nWin, _nPlayTime, _nPoint); }
	public static void SL_RankArenaStart(object _cAccount, int _nUseCash, int _nValue) { Send(eLOG_ID.ARENA, eLOG_DETAIL_ID.ARENA_RANKING_START, _cAccount, _nUseCash, _nValue); }
	public static void SL_RankArenaEnd(object _cAccount, int _nWin, int _nPlayTime) { Send(eLOG_ID.ARENA, eLOG_DETAIL_ID.ARENA_RANKING_END, _cAccount, _nWin, _nPlayTime); }
	public static void SL_Arena_Reward(object _cMailList)			{ Send(eLOG_ID.ARENA, eLOG_DETAIL_ID.ARENA_REWARD, _cMailList); }
	public static void SL_UseCharacter(USE_CHARACTER_MODE _eMode)	{ Send(eLOG_ID.GAME_USAGE, eLOG_DETAIL_ID.GAME_USAGE_CHARACTER, _eMode); }
	public static void SL_UseSupport()								{ Send(eLOG_ID.GUILD, eLOG_DETAIL_ID.GUILD_SUPPORT); }
	public static void SL_GuildCreate()								{ Send(eLOG_ID.GUILD, eLOG_DETAIL_ID.GUILD_CREATE); }
	/// <summary>
	/// The long guild sequence is sent as a number.
	/// </summary>
	public static void SL_GuildJoin(long _lGuildSeq)				{ Send(eLOG_ID.GUILD, eLOG_DETAIL_ID.GUILD_JOIN, _lGuildSeq); }
	/// <summary>
	/// Both flags go as bools, in value_1 and value_4, around the ship and stage objects.
	/// </summary>
	public static void SL_OrdealSeaEnd(bool _bClear, object _cShip, object _cStage, bool _bTimeOver) { Send(eLOG_ID.ORDEAL_SEA, eLOG_DETAIL_ID.ORDEAL_SEA_END, _bClear, _cShip, _cStage, _bTimeOver); }
	public static void SL_InfinityStart()							{ Send(eLOG_ID.INFINITY, eLOG_DETAIL_ID.INFINITY_START); }
	public static void SL_GuideQuestUpdate(int _nUID, int _nCount, int _nPrevCount) { Send(eLOG_ID.GUIDE_QUEST, eLOG_DETAIL_ID.GUIDE_QUEST_UPDATE, _nUID, _nCount, _nPrevCount); }
	/// <summary>
	/// The reward type, code and count go through ToLogValue, so enums become numbers and anything
	/// else becomes text.
	/// </summary>
	public static void SL_GuideQuestReward(int _nUID, object _objType, object _objCode, object _objCount, string _strEtc) { Send(eLOG_ID.GUIDE_QUEST, eLOG_DETAIL_ID.GUIDE_QUEST_REWARD, _nUID, _objType, _objCode, _objCount, _strEtc); }
}
