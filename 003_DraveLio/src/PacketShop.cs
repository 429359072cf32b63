/*
 * Sends shop-related requests to the game server and applies the JSON reply to client state.
 * sendPacket takes the protocol name from its first argument and builds the URL from it. It fills
 * m_dicSendValues from the second argument, an object array, then hands off to the base class.
 * Process parses m_strResponseString, stops on a non-zero result code or a non-success message,
 * and routes each remaining key by m_strPacketName into UserInfo, ShopDataManager, the inventory
 * manager and logging. A final per-protocol step updates costs, achievements and the success
 * callbacks. The exchange protocols read KEY_UID back from m_dicSendValues, so that dictionary
 * must still hold the values from the matching send when Process runs.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using App.StaticHolders;
/// <summary>
/// 상점 엑세스 패킷 보냄.
/// </summary>
public class PacketShop : PacketBase {
	
	/// <summary>
	/// 보냄.
	/// </summary>
	/// <param name="_arglist"></param>
	public override void sendPacket(params object[] _arglist) {
		// An empty argument list sends nothing; element 0 is the protocol and, for protocols that
		// take parameters, element 1 must be an object array.
		if(_arglist.Length <= 0)
			return;

		//파라미터로 넘어오는 define값(callCode에 쓰는)이 string값이 아님. 
		if(_arglist[0] == null)
			return;

		// Cleared on every send so values from an earlier request are not resent; Process later
		// reads KEY_UID from this same dictionary for the exchange protocols.
		m_dicSendValues.Clear();
				
		string sProtocol = "";
		string sUID = "";

		// The protocol string both suffixes the server URL and selects which parameters are added
		// below.
		sProtocol = _arglist[0].ToString();
		if(sProtocol == null || sProtocol.Length <= 0)
			return;

		m_strPacketURL = Settings.GAME_SERVER_URL + sProtocol;

		// Shop access and product purchase add no values, so only the URL distinguishes them.
		switch(sProtocol) {
			/*상점 엑세스*/case AppConfig.PROTOCOL_SHOP_I_ACCESS:
			/*상품구매*/case AppConfig.PROTOCOL_SHOP_I_BUY_PRODUCT:
				break;
			/*영웅 소환*/case AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO:
			case AppConfig.PROTOCOL_SHOP_I_GACHA:
			case AppConfig.PROTOCOL_SHOP_I_GACHA_10:
			/*골드 교환소*/case AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD:
			/*BP 교환소*/case AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_BATTLEPOINT:
			/*영웅 소환*/case AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO_10:
			/*뽑기 하기*/case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT:
			case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_10:
				// Element 1 is cast to object[]; any other type throws InvalidCastException, and a
				// non-numeric element 0 makes int.Parse throw FormatException. An empty string
				// adds no KEY_UID and the request still goes out.
				if(_arglist[1] == null)
					return;

				sUID = ((object[])_arglist[1])[0].ToString();
				if(sUID != null && sUID.Length > 0)
					m_dicSendValues.Add(AppConfig.KEY_UID, int.Parse(sUID));
					break;
			/*소울상점 리스트 받아오기*/case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_LIST:
				// The soul point list sends no parameters; it only stamps the shop data manager's
				// refresh time with the current server time before the request.
				ManagerBase<ShopDataManager>.getInstance().m_dtRefreshedDate = SingletonTemplate<DontDestroyInstance>.Instance.ServerTime;
					break;
			/*레이드 구입*/case AppConfig.PROTOCOL_SHOP_I_BUY_RAID:
				// Same pattern as above, but the value is sent under KEY_SUMMON_SEQ instead of
				// KEY_UID.
				if(_arglist[1] == null)
					return;

				sUID = ((object[])_arglist[1])[0].ToString();
				if(sUID != null && sUID.Length > 0)
					m_dicSendValues.Add(AppConfig.KEY_SUMMON_SEQ, int.Parse(sUID));

					break;
			/*시크릿 상점 엑세스*/case AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS:
				// Needs at least two elements, [0] under KEY_SUMMON_SEQ and [1] under KEY_USE_SP;
				// a shorter array throws IndexOutOfRangeException.
				if(_arglist[1] == null)
					return;

				sUID = ((object[])_arglist[1])[0].ToString();
				if(sUID != null && sUID.Length > 0)
					m_dicSendValues.Add(AppConfig.KEY_SUMMON_SEQ, int.Parse(sUID));

				sUID = ((object[])_arglist[1])[1].ToString();
				if(sUID != null && sUID.Length > 0)
					m_dicSendValues.Add(AppConfig.KEY_USE_SP, int.Parse(sUID));

				break;
			// This case sends element 0 under KEY_GROWTH_STEP.
			case AppConfig.KEY_N_MAIL:
				if(_arglist[1] == null)
					return;

				sUID = ((object[])_arglist[1])[0].ToString();
				if(sUID != null && sUID.Length > 0)
					m_dicSendValues.Add(AppConfig.KEY_GROWTH_STEP, int.Parse(sUID));

					break;
        }

        // Called without arguments; the base class works from the URL and m_dicSendValues prepared
        // above.
        base.sendPacket();
	}

	/// <summary>
	/// 받음.
	/// </summary>
	/// <param name="_arglist"></param>
	public override void recvPacket(params object[] _arglist) {
		// Receiving is left entirely to the base class; the response is handled in Process.
		base.recvPacket(_arglist);
	}

    /// <summary>
    /// 응답 처리.
    /// </summary>
    protected override IEnumerator Process()
    {
		// A null or empty response skips all parsing and reaches the fail coroutine at the end of
		// the method.
		string sResponseString =  m_strResponseString;
        Debug.ColorLog(sResponseString, "red");
	
		string key			= StringStore.Text;
		string value		= StringStore.Text;

		// Stays -1 until the result code key is reached during the loop.
		int nResultCode	= -1;

		if(sResponseString != null && sResponseString.Length > 0) {
			// The top level must be a JSON object; an array or scalar makes the 'as' cast yield
			// null and takes the fail path.
			m_dicObjects = Json.Deserialize(sResponseString) as Dictionary<string, object>;
			if(m_dicObjects == null)
			{
				StartCoroutine(StartFailFunc());
				// Every exit from Process clears m_strPacketURL, whether it succeeds or fails.
				m_strPacketURL = string.Empty;
				yield break;
			}

			int i									= 0;

			COMMONTYPE.eCOSTTYPE eCost				= COMMONTYPE.eCOSTTYPE.UNKNOWN;
			int nCost								= 0;

			// These keep their holder values unless a branch below replaces them, and they are
			// passed to StartSuccessFunc after the loop.
			List<int> nListItemUID					= IntListHolder.IntList;
			List<Item> listInven						= ItemListHolder.ItemList;
			List<int> listEquipCode					= null;
			Dictionary<int, ItemBase> dicItemInfos	= null;
			object obj								= null;

			// Keys are handled in enumeration order. If the result code comes after other keys,
			// those keys have already changed state before the failure is seen.
			foreach(KeyValuePair<string, object> v in m_dicObjects) {
				key = StringStore.Text;
				value = StringStore.Text;
				if(v.Key == null || v.Value == null)
					continue;

				key = v.Key.ToString();
				value = v.Value.ToString();

				// Entries whose text form is empty are skipped. Nested objects still pass, because
				// their ToString gives a non-empty type name.
				if(key == null || key.Length <=0 || value == null || value.Length <= 0)
					continue;

				switch(key) {
					/*결과 코드*/
					case AppConfig.KEY_RESULT_CODE:
						nResultCode = int.Parse(value);
						// A non-zero code calls PacketFailCode and ends the coroutine, so neither
						// success coroutine starts.
						if(nResultCode != 0) {
							PacketFailCode(nResultCode);
							m_strPacketURL = string.Empty;
							yield break;
						}
						continue;
					/*에러 메시지*/
					case AppConfig.KEY_RESULT_MSG:
						// Any message other than KEY_SUCCESS is shown in a one-button popup and
						// ends processing with no success callback.
						if(value != AppConfig.KEY_SUCCESS) {
							UIPopup_Default popPup = UI_Manager.Instance.GetOpenDefaultPopup(UIPopup_Common.eDetailPopupType.DPT_ONE_BTN, value, false, string.Empty, true, true, false, AppConfig.KEY_CACULATE_RESULT, true);

							m_strPacketURL = string.Empty;
							yield break;
						}
						continue;
				}

				// The raw value goes by reference to the PacketStructures converters, which build
				// typed objects from it.
				obj = v.Value;

				// Key switches above handle shared fields; this switch handles fields by the
				// packet's protocol name.
				switch(m_strPacketName) {
					/*상점 엑세스*/case AppConfig.PROTOCOL_SHOP_I_ACCESS:
						if(key == AppConfig.KEY_SHOP_SOUL)
							UserInfo.getInstance().m_cShopSoul = PacketStructures.getObjectType<ShopSoul>(ref obj);
						break;
					/*상품구매*/case AppConfig.PROTOCOL_SHOP_I_BUY_PRODUCT:
						switch(key) {	
							case AppConfig.KEY_COST_TYPE:
								// The cost type and amount are only stored here; they are applied
								// to the top bar after the loop, once all keys are read.
								eCost = (COMMONTYPE.eCOSTTYPE)(int.Parse(value));
								break;
							case AppConfig.KEY_NEED_CASH:
								nCost = int.Parse(value);
								break;
							case AppConfig.KEY_SHOP_SOUL:
								/* 소울 상점 샀을시 갱신하는 정보 */
								UserInfo.getInstance().m_cShopSoul = PacketStructures.getObjectType<ShopSoul>(ref obj);
								break;
						}
						break;
					case AppConfig.PROTOCOL_SHOP_I_GACHA:
					case AppConfig.PROTOCOL_SHOP_I_GACHA_10:
						switch(key) {
							case AppConfig.KEY_COST_TYPE:
								eCost = (COMMONTYPE.eCOSTTYPE)(int.Parse(value));
								break;
							case AppConfig.KEY_NEED_CASH:
								nCost = int.Parse(value);
								break;
							/*상품 구매로 얻어온 영웅*/case AppConfig.KEY_N_HERO_LIST:
								listInven = PacketStructures.getObjectListType<Item>(ref obj);
								if(listInven == null)
									break;

								if(listInven.Count <= 0)
									break;

								BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref listInven);

								// Collects distinct equipment codes so getItems is queried once
								// per code; for example, codes [5, 5, 7] become [5, 7].
								listEquipCode = new List<int>();
								for(i = 0; i < listInven.Count; ++i) {
									if(listInven[i].type == (int)COMMONTYPE.eITEMTYPE.EQUIPMENT) {
										if(!listEquipCode.Contains(listInven[i].code))
											listEquipCode.Add(listInven[i].code);
									}									
								}

								dicItemInfos = ManagerBase<ItemManager>.getInstance().getItems(listEquipCode);

								listEquipCode = IntListHolder.IntList;

								// The second pass logs every equipment item, duplicates included.
								// It uses EquipmentInfoHolder.Value when no info was found for the
								// code.
								for(i = 0; i < listInven.Count; ++i) {
									if(listInven[i].type != (int)COMMONTYPE.eITEMTYPE.EQUIPMENT)
										continue;

									EquipmentInfo cEquipInfo = EquipmentInfoHolder.Value;
									if(dicItemInfos != null && dicItemInfos.ContainsKey(listInven[i].code)) {

										cEquipInfo = dicItemInfos[listInven[i].code] as EquipmentInfo;
									}

									SendLog.SL_GetSoulArmor(1, listInven[i], cEquipInfo);
								}//for

								// Every item in the list is added to the collection book, not only
								// equipment.
								CollectionBookManager.getInstance().AddBookList(listInven);
								break;
							/*상품 구매로 얻어온 아이템*/case AppConfig.KEY_N_COMMODITY_UID_LIST:
								List<string> listStringUID = PacketStructures.getObjectStringList(ref obj);
								if(listStringUID == null)
									break;

								int nListItemCount = 0;

								nListItemUID = new List<int>();

								nListItemCount = listStringUID.Count;

								for(i = 0; i < nListItemCount; ++i) {
									// Each UID string must be numeric; otherwise int.Parse throws
									// and the coroutine stops here.
									nListItemUID.Add(int.Parse(listStringUID[i]));
								}//for
								break;
								/*상품 구매로 얻어온 영웅 소환*/case AppConfig.KEY_SHOP_SOUL:
								// A null result is logged as an error and is still added to the
								// summon list.
								ShopSummon cShopSummon = PacketStructures.getObjectType<ShopSummon>(ref obj);
								if(cShopSummon == null) {
									Debug.LogError("cShopSummon is NULL Error  02");
								}
								UserInfo.getInstance().m_cShopSummonList.Add(cShopSummon);
								break;
						}
						break;
					/*골드 교환소*/case AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD:
					/*BP 교환소*/case AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_BATTLEPOINT:
						switch(key) {
							case AppConfig.KEY_ACCOUNT:
								// Exchange replies replace the account details and refresh the UI
								// immediately.
								UserInfo.getInstance().m_cAccountInfo = PacketStructures.getObjectType<AccountDetail>(ref obj);
								UserInfo.getInstance().RefreshUI();
								break;
						}
						break;
					/*영웅 소환*/case AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO:
					/*영웅 소환*/case AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO_10:
						switch(key) {
							case AppConfig.KEY_COST_TYPE:
								eCost = (COMMONTYPE.eCOSTTYPE)(int.Parse(value));
								break;
							case AppConfig.KEY_NEED_CASH:
								nCost = int.Parse(value);
								break;
							/*소환으로 얻어온 영웅*/case AppConfig.KEY_N_HERO_LIST:
								// Summon resets the UID list to an empty list, so the success
								// callback receives no UIDs for summons.
								nListItemUID = new List<int>();
								listInven = PacketStructures.getObjectListType<Item>(ref obj);
								if(listInven == null)
									break;

								if(listInven.Count <= 0)
									break;

								BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref listInven);
								break;
						}
						break;
					/*뽑기 하기*/case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT:
					case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_10:
						switch(key) {
							case AppConfig.KEY_ACCOUNT:
								// Soul point draws replace account details without calling
								// RefreshUI.
								UserInfo.getInstance().m_cAccountInfo = PacketStructures.getObjectType<AccountDetail>(ref obj);
								break;
							case AppConfig.KEY_N_HERO_LIST:
								nListItemUID = new List<int>();
								listInven = PacketStructures.getObjectListType<Item>(ref obj);
								if(listInven == null)
									break;

								if(listInven.Count <= 0)
									break;

								BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref listInven);
								break;
						}
						break;
					/*소울상점 리스트 받아오기*/case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_LIST:
						switch(key) {
							case AppConfig.KEY_SHOP_SOUL_LIST:
								List<ShopLimitTable> listShopSoulLimit = PacketStructures.getObjectListType<ShopLimitTable>(ref obj);
								if(listShopSoulLimit == null)
									break;

								if(ManagerBase<ShopDataManager>.getInstance().m_dicShopLimit == null)
									ManagerBase<ShopDataManager>.getInstance().m_dicShopLimit = new Dictionary<int, ShopLimitTable>();

								// The limit table is created lazily and then cleared, so it holds
								// only this response's active entries.
								ManagerBase<ShopDataManager>.getInstance().m_dicShopLimit.Clear();

								// Starts from a far-future value and keeps the smallest endDate
								// among active entries. With active endDates 500 and 300 it ends
								// at 300; if none are active it keeps the starting ticks.
								DateTime minEndTime = new DateTime(2100, 1, 1, 0 , 0, 0, System.DateTimeKind.Utc);
								long lendTime = minEndTime.Ticks;

								for(i = 0; i < listShopSoulLimit.Count; ++i) {
									DateTime startTime = Common.Util.GetDateTime(listShopSoulLimit[i].startDate);
									DateTime endTIme = Common.Util.GetDateTime(listShopSoulLimit[i].endDate);

									if(Common.Util.IsBeetweenDateTime_Now(startTime, endTIme)) {
										// Dictionary.Add throws if two active entries share a
										// sequence.
										ManagerBase<ShopDataManager>.getInstance().m_dicShopLimit.Add(listShopSoulLimit[i].sequence, listShopSoulLimit[i]);
										if(lendTime > listShopSoulLimit[i].endDate)
											lendTime = listShopSoulLimit[i].endDate;
									}

								}//for

								ManagerBase<ShopDataManager>.getInstance().m_lEventShopEndTime_Limit = lendTime;

								listShopSoulLimit = ShopLimitListStore.ShopLimits;
								break;
							case AppConfig.KEY_ALREADY_ACQUIRED_SOUL_LIST:
								List<ShopLimit> listAlreadyLimitList = PacketStructures.getObjectListType<ShopLimit>(ref obj);
								if(listAlreadyLimitList == null)
									break;

								if(ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList == null)
									ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList = new Dictionary<long, List<ShopLimit>>();

								ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList.Clear();

								// Groups already-acquired limits by sequence; sequences [4, 4, 9]
								// give {4: [a, b], 9: [c]}.
								List<ShopLimit> listForAdd = ShopLimitListHolder.Items;

								for(i = 0; i < listAlreadyLimitList.Count; ++i) {

									if(ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList.ContainsKey(listAlreadyLimitList[i].sequence))
									{
										ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList[listAlreadyLimitList[i].sequence].Add(listAlreadyLimitList[i]);
									}
									else
									{
										listForAdd = new List<ShopLimit>();
										listForAdd.Add(listAlreadyLimitList[i]);
										ManagerBase<ShopDataManager>.getInstance().m_dicAlreadyLimitList.Add(listAlreadyLimitList[i].sequence, listForAdd);
									}

								}//for
								listAlreadyLimitList = ShopLimitListHolder.Items;
								break;
							case AppConfig.KEY_SHOP_SOUL_Growth:
								CashGrowth cGrowth = PacketStructures.getObjectType<CashGrowth>(ref obj);
								if(cGrowth == null)
									Debug.LogError("CASH GROWTH NULL Error");
								else
									ManagerBase<ShopDataManager>.getInstance().m_cGrowthPackage = cGrowth;
							
								break;
							case AppConfig.KEY_SHOP_SERIAL_LIST:
								List<CashPackage> listCashPackage = PacketStructures.getObjectListType<CashPackage>(ref obj);
								if(listCashPackage == null)
									break;

								if(ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList == null)
									ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList = new Dictionary<long, CashPackage>();

								ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList.Clear();

								for(i = 0; i < listCashPackage.Count; ++i) {
									DateTime startTime = Common.Util.GetDateTime(listCashPackage[i].startDate);
									DateTime endTIme = Common.Util.GetDateTime(listCashPackage[i].endDate);

									// Only packages active right now are kept; a duplicate
									// sequence among them makes Add throw.
									if(Common.Util.IsBeetweenDateTime_Now(startTime, endTIme))
										ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList.Add(listCashPackage[i].sequence, listCashPackage[i]);
								}//for
								listCashPackage = CashPackageListHolder.Items;
								break;
							case AppConfig.KEY_SHOP_SERIAL_BUY_HISTORY_LIST:
								List<ShopPackage> listPackage = PacketStructures.getObjectListType<ShopPackage>(ref obj);
								if(listPackage == null)
									break;

								if(ManagerBase<ShopDataManager>.getInstance().m_dicBoughtCashPackageList == null)
									ManagerBase<ShopDataManager>.getInstance().m_dicBoughtCashPackageList = new Dictionary<long, ShopPackage>();

								ManagerBase<ShopDataManager>.getInstance().m_dicBoughtCashPackageList.Clear();

								for(i = 0; i < listPackage.Count; ++i) {
									// Purchase history is kept only for packages in the current
									// package dictionary. That dictionary is filled from
									// KEY_SHOP_SERIAL_LIST, so if that key is enumerated later,
									// this filter uses the earlier contents.
									if(ManagerBase<ShopDataManager>.getInstance().m_dicCashPackageList.ContainsKey(listPackage[i].sequence))
										ManagerBase<ShopDataManager>.getInstance().m_dicBoughtCashPackageList.Add(listPackage[i].sequence, listPackage[i]);
								}//for
								listPackage = ShopPackageListHolder.ShopPackageList;
								break;
						}
						break;
					/*레이드 구입*/case AppConfig.PROTOCOL_SHOP_I_BUY_RAID:
						break;
					/*시크릿 상점 엑세스*/case AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS:
						switch(key) {
							case AppConfig.KEY_ACCOUNT:
								Account cAccount = PacketStructures.getObjectType<Account>(ref obj);
								if(cAccount == null)
									break;

								// The secret shop account goes through setAccountInfo rather than
								// direct field assignment; the UI is refreshed after the loop.
								UserInfo.getInstance().setAccountInfo(cAccount);
								break;
							case AppConfig.KEY_N_COMMODITY_LIST:
								List<Item> cCommodityInfoList = PacketStructures.getObjectListType<Item>(ref obj);
								if(cCommodityInfoList == null)
									break;

								if(cCommodityInfoList.Count <= 0)
									break;

								BaseListManager<InvenItemManager, InvenItemInfo, long>.getInstance().setItemList_FromServer(ref cCommodityInfoList);

								// The list is emptied after being passed to the inventory manager,
								// and the local variable is then pointed at the holder list.
								cCommodityInfoList.Clear();
								cCommodityInfoList = ItemListHolder.ItemList;
								break;
						}
						break;
					case AppConfig.KEY_N_MAIL:						
						Mail cMail = PacketStructures.getObjectType<Mail>(ref obj);
						if(cMail == null)
							break;

						// Each received mail raises the new-mail count, updates the lobby post
						// marker when that lobby screen is found, and logs growth at the current
						// step plus one.
						UserInfo.getInstance().m_cAccountInfo.newMailCount++;
						UIMainLobby pLobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
						if(pLobby != ObjectStore.Objects)
							pLobby.m_LobbyWorld.SetBuildingNewMark(UIMainLobby.eLobbyMenuType.POST, UserInfo.getInstance().m_cAccountInfo.newMailCount);

						int nGrowCount = UserInfo.getInstance().m_cAccountInfo.growthStep;
						SendLog.SL_GetGrowth(nGrowCount + 1, cMail);

						break;
				}
			}

			// Runs once after all keys are applied, using the cost values and lists gathered
			// during the loop.
			switch(m_strPacketName) {
				/*상점 엑세스*/case AppConfig.PROTOCOL_SHOP_I_ACCESS:									
					break;
				/*상품 구매*/case AppConfig.PROTOCOL_SHOP_I_BUY_PRODUCT:
					UI_Manager.Instance.cTopBar.UpdateCost(true, eCost, nCost);
					break;
				case AppConfig.PROTOCOL_SHOP_I_GACHA:
				case AppConfig.PROTOCOL_SHOP_I_GACHA_10:
					UI_Manager.Instance.cTopBar.UpdateCost(true, eCost, nCost);

					// Both single and ten-pull gacha add 1 to the daily and challenge gacha
					// counters, then commit the update.
					ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.DAILY_MISSION, eAchieveKeyType.COUNT_GACHABOX, 0, 1);
					ManagerBase<AchievementManager>.getInstance().AddAchieveUpdateList(eACHIEVEMENT_TYPE.CHALLENGE_ASSIGNMENT, eAchieveKeyType.COUNT_GACHABOX, 0, 1);
					ManagerBase<AchievementManager>.getInstance().AchieveIncrease();

					// Gacha, summon and soul point protocols start their own success call and
					// return early, skipping the generic success call at the end.
					StartCoroutine(StartSuccessFunc(nListItemUID, listInven));
					m_strPacketURL = string.Empty;
					yield break;
				/*영웅 소환*/case AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO:
				/*영웅 소환*/case AppConfig.PROTOCOL_SHOP_I_SUMMON_HERO_10:
					StartCoroutine(StartSuccessFunc(nListItemUID, listInven));
					UI_Manager.Instance.cTopBar.UpdateCost(true, eCost, nCost);
					m_strPacketURL = string.Empty;
					yield break;
				/*뽑기 하기*/case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT:
				case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_10:
					// Soul point draws pass only the item list, without UIDs.
					StartCoroutine(StartSuccessFunc(listInven));
					m_strPacketURL = string.Empty;
					yield break;
				/*소울상점 리스트 받아오기*/case AppConfig.PROTOCOL_SHOP_I_SOUL_POINT_LIST:
					// Runs after the limit, acquired and package dictionaries are filled, so it
					// sees this response's data.
					ManagerBase<ShopDataManager>.getInstance().setList_EventLimit();
					break;
				/*시크릿 상점 엑세스*/case AppConfig.PROTOCOL__SECRET_SHOP_I_ACCESS:
					UserInfo.getInstance().RefreshUI();
					break;
				/*골드 교환소*/
				case AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_GOLD:
					// Reads back the UID sent with the request; if none was added at send time,
					// the indexer throws KeyNotFoundException.
					int nEx_CashID = int.Parse(m_dicSendValues[AppConfig.KEY_UID].ToString());
					ShopDataManager cShopDataManager_GOLD = ManagerBase<ShopDataManager>.getInstance();
					// Finds the shop entry whose UID matches the exchanged one and logs its cost
					// and count; nothing is logged when no entry matches.
					List<ShopDataBase> listGold_ = cShopDataManager_GOLD.getList(2, UIShop.eShopCategoryType.ESCT_AP, 0);
					foreach(ShopDataBase v in listGold_)
					{
						if(v.m_nUID == nEx_CashID)
						{
							// CashExchange 로그
							SendLog.SL_CashExchange(0, 0, (int)v.getCost(), 0, v.m_nCount);
							break;
						}
					}
					break;

				/*BP 교환소*/
				case AppConfig.PROTOCOL_SHOP_I_CASH_EXCHANGE_BATTLEPOINT:
					int nEx_CashID_BP = int.Parse(m_dicSendValues[AppConfig.KEY_UID].ToString());
					ShopDataManager cShopDataManager_BP = ManagerBase<ShopDataManager>.getInstance();
					// Same lookup for battle-point exchange, but the count is logged in the second
					// argument instead of the fifth.
					List<ShopDataBase> listBP_ = cShopDataManager_BP.getList(1, UIShop.eShopCategoryType.ESCT_GOLD, 0);
					foreach(ShopDataBase v in listBP_)
					{
						if(v.m_nUID == nEx_CashID_BP)
						{
							// CashExchange 로그
							SendLog.SL_CashExchange(0, v.m_nCount, (int)v.getCost(), 0, 0);
							break;
						}
					}
					break;
			}

			// Protocols without an early exit above finish here with the parameterless success
			// call.
			StartCoroutine(StartSuccessFunc());
			m_strPacketURL = string.Empty;
			yield break;
		}

		// Reached only when the response string was null or empty.
		StartCoroutine(StartFailFunc());
		m_strPacketURL = string.Empty;
	}
}
