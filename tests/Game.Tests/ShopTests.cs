/*
 * Gives the shop's singletons a fixed server time, then feeds ShopDataManager the cash shop's sale
 * rows and the store's SKU list and checks which products it lists and at what price. It also
 * checks how a monthly product's charge limit marks it bought and which limited-event items are
 * listed. A further check covers a store purchase left incomplete after the server's register
 * reply, which must change no balance and must release the loading hold. The tests share
 * singletons and static lists, so the constructor resets them first. The tour test drives the game
 * against its API server and compares gold, items and achievements before and after.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraveLio.IAP;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Shop and in-app purchases: the cash shop's sale windows and store prices in ShopDataManager,
    /// and a purchase through IAPInstance that the store does not complete.
    /// </summary>
    public class ShopTests
    {
        /// <summary>
        /// Fixed UTC instant that the sale windows, charge limits and event tables are placed
        /// around; the constructor hands it to the game as server time.
        /// </summary>
        static readonly DateTime NOW = new DateTime(2026, 6, 15, 12, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Runs before each test because xUnit builds a fresh instance per test, while the
        /// singletons touched here outlive it. Each test therefore gets a new account and recent
        /// data, a re-initialised shop manager and no cash shop rows, and supplies its own.
        /// </summary>
        public ShopTests()
        {
            GameWorld.Start();
            UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
            UserInfo.getInstance().recentlyData = new RecentlyData();
            ShopDataManager cShop = ManagerBase<ShopDataManager>.getInstance();
            cShop.init();
            cShop.m_CashShopList = null;
            // Set in local time so the game sees the same instant as NOW; the monthly test builds
            // its charge limit from the same local value.
            SingletonTemplate<DontDestroyInstance>.Instance.ServerTime = NOW.ToLocalTime();
        }

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC; for example NOW.AddDays(1) gives 86,400,000
        /// more than NOW. Sale and LimitTable store their windows in this form.
        /// </summary>
        static long Millis(DateTime _dt)
        {
            return (long)(_dt - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds;
        }

        /// <summary>
        /// One cash shop row with only its key, its quantity (read back later as m_nCount) and its
        /// sale window; no cost is set on it.
        /// </summary>
        static CashShop Sale(string _strKey, int _nQuantity, DateTime _dtStart, DateTime _dtEnd)
        {
            CashShop cRow = new CashShop();
            cRow.shopKey = _strKey;
            cRow.quantity = _nQuantity;
            cRow.startDate = Millis(_dtStart);
            cRow.endDate = Millis(_dtEnd);
            return cRow;
        }

        /// <summary>
        /// The price is a string, so a SKU whose amount does not parse can be built to check the
        /// fallback.
        /// </summary>
        static IAPSku Sku(string _strKey, string _strAmount)
        {
            IAPSku cSku = new IAPSku();
            cSku.setItemId(_strKey);
            cSku.setAmount(_strAmount);
            cSku.setCurrencyCd("USD");
            return cSku;
        }

        /// <summary>The store's SKU list arrives the way IAPInstance takes it from the store.</summary>
        static void StoreSkus(params IAPSku[] _arrSku)
        {
            // An OK result with an empty message, so the list is taken as a successful store
            // reply.
            SingletonTemplate<IAPInstance>.Instance.OnSkuList(new IAPResult(ResultCode.OK, string.Empty), new List<IAPSku>(_arrSku));
        }

        static ShopIAPData Find(List<ShopDataBase> _list, string _strKey)
        {
            // Every element is cast to ShopIAPData, so the list must hold nothing else; a key not
            // in the list gives null, which the tests use to show a product was left out.
            return _list.Find(x => ((ShopIAPData)x).m_strShopKey == _strKey) as ShopIAPData;
        }

        [Fact]
        public void CashShopListsOnlyProductsInsideTheirSaleWindowWithTheStorePrice()
        {
            // All three products are sold by the store, so only the sale windows decide what is
            // listed.
            StoreSkus(Sku("test.gems.100", "0.99"), Sku("test.gems.500", "4.99"), Sku("test.gems.1000", "9.99"));
            ManagerBase<ShopDataManager>.getInstance().m_CashShopList = new List<CashShop>
            {
                Sale("test.gems.100", 120, NOW.AddDays(-1), NOW.AddDays(1)),
                Sale("test.gems.500", 600, NOW.AddDays(-10), NOW.AddDays(-1)),
                Sale("test.gems.1000", 1300, NOW.AddDays(-1), NOW.AddDays(1)),
            };

            List<ShopDataBase> listAll = ManagerBase<ShopDataManager>.getInstance().GetShopDataAll();
            // Two remain: test.gems.500's window closed a day before NOW, while the other two run
            // from a day before to a day after.
            Assert.Equal(2, listAll.Count);
            ShopIAPData cGems = Find(listAll, "test.gems.100");
            // 0.99 comes from the store's SKU, since the row sets no cost.
            Assert.Equal(0.99f, cGems.getCost());
            Assert.Equal("USD", cGems.m_strCostType);
            Assert.Equal(120, cGems.m_nCount);
            Assert.Null(Find(listAll, "test.gems.500"));

            // the hidden product (ShowOnOff 0) is on sale but not shown in the cash shop
            List<ShopDataBase> listShown = ManagerBase<ShopDataManager>.getInstance().GetShopCashData();
            // Only test.gems.100 remains here, so test.gems.1000 is the hidden product.
            Assert.Single(listShown);
            Assert.Equal("test.gems.100", ((ShopIAPData)listShown[0]).m_strShopKey);
        }

        [Fact]
        public void CashShopWaitsForBothListsAndDropsProductsTheStoreDoesNotSell()
        {
            // The SKU list is static, so a list from an earlier test would otherwise still be
            // present; clearing it puts the shop back to before the store has answered.
            IAPInstance.m_listSkuList = null;
            ManagerBase<ShopDataManager>.getInstance().m_CashShopList = new List<CashShop>
            {
                Sale("test.gems.100", 120, NOW.AddDays(-1), NOW.AddDays(1)),
                Sale("test.gems.500", 600, NOW.AddDays(-1), NOW.AddDays(1)),
            };
            // With sale rows but no store list, the manager is expected to return null rather than
            // an empty list.
            Assert.Null(ManagerBase<ShopDataManager>.getInstance().GetShopDataAll());

            StoreSkus(Sku("test.gems.500", "not a price"));
            List<ShopDataBase> list = ManagerBase<ShopDataManager>.getInstance().GetShopDataAll();

            // test.gems.100 has a running window but the store does not sell it, so it is dropped.
            Assert.Single(list);
            ShopIAPData cGems = Find(list, "test.gems.500");
            // a store price that does not parse keeps the table's cost
            Assert.Equal(0f, cGems.getCost());
            Assert.Equal(600, cGems.m_nCount);
        }

        [Fact]
        public void MonthlyProductCountsAsBoughtUntilItsChargeLimitPasses()
        {
            StoreSkus(Sku("test.monthly", "2.99"));
            ManagerBase<ShopDataManager>.getInstance().m_CashShopList = new List<CashShop> { Sale("test.monthly", 30, NOW.AddDays(-1), NOW.AddDays(30)) };
            // The charge limit is compared as this yyyyMMddHHmm number, so adding 5 puts it ahead
            // of now and subtracting 1 puts it behind.
            string strNow = NOW.ToLocalTime().ToString("yyyyMMddHHmm");

            UserInfo.getInstance().m_cAccountInfo.fixedChargeLimit = (long.Parse(strNow) + 5).ToString();
            ShopIAPData cMonthly = Find(ManagerBase<ShopDataManager>.getInstance().GetShopDataAll(), "test.monthly");
            Assert.True(cMonthly.m_bIsBuyComplete);
            // With the limit at now + 5 in this number form, the test expects 6, one more than the
            // difference.
            Assert.Equal(6, cMonthly.m_lLeftPeriodValue);

            UserInfo.getInstance().m_cAccountInfo.fixedChargeLimit = (long.Parse(strNow) - 1).ToString();
            // GetShopDataAll builds the listing again, so the changed limit is read on this second
            // call.
            cMonthly = Find(ManagerBase<ShopDataManager>.getInstance().GetShopDataAll(), "test.monthly");
            Assert.False(cMonthly.m_bIsBuyComplete);
        }

        /// <summary>
        /// An event table with a sequence, a window and items that each cost 30 in CASH; the cost
        /// and the sequence come back as getCost() and m_nSequence on the listed items.
        /// </summary>
        static ShopLimitTable LimitTable(int _nSequence, DateTime _dtStart, DateTime _dtEnd, params int[] _arrItems)
        {
            ShopLimitTable cTable = new ShopLimitTable();
            cTable.sequence = _nSequence;
            cTable.startDate = Millis(_dtStart);
            cTable.endDate = Millis(_dtEnd);
            cTable.m_stItemChartList = new List<ShopLimitTable.stItemChartInfo>();
            foreach (int nItem in _arrItems)
                cTable.m_stItemChartList.Add(new ShopLimitTable.stItemChartInfo { itemCode = nItem, costType = (int)COMMONTYPE.eCOSTTYPE.CASH, costCount = 30 });
            return cTable;
        }

        [Fact]
        public void LimitedEventShopListsTheItemsOfItsRunningTableAndMarksBoughtOnes()
        {
            ShopDataManager cShop = ManagerBase<ShopDataManager>.getInstance();
            // Table 1 ended ten days before NOW, so neither of its items should be listed.
            cShop.m_dicShopLimit[1] = LimitTable(501, NOW.AddDays(-20), NOW.AddDays(-10), 110000001, 120000001);
            cShop.m_dicShopLimit[2] = LimitTable(502, NOW.AddDays(-1), NOW.AddDays(1), 110000002, 120000002, 999999999);
            ShopLimit cBought = new ShopLimit();
            cBought.item = 120000002;
            // Bought items are keyed by the same key as their table, 2, so only 120000002 is
            // marked bought.
            cShop.m_dicAlreadyLimitList[2] = new List<ShopLimit> { cBought };

            // setList_EventLimit must run first; getList then returns what it built for the
            // event-limit type and event category.
            cShop.setList_EventLimit();
            List<ShopDataBase> list = cShop.getList(ShopDataManager.TYPE_EVENT_LIMIT, UIShop.eShopCategoryType.ESCT_EVENT);

            // the ended table's items are gone, and an item the item table does not know is left out
            Assert.Equal(2, list.Count);
            ShopEventLimitData cSword = (ShopEventLimitData)list.Find(x => ((ShopEventLimitData)x).m_nTargetUID == 110000002);
            ShopEventLimitData cArmor = (ShopEventLimitData)list.Find(x => ((ShopEventLimitData)x).m_nTargetUID == 120000002);
            Assert.False(cSword.m_bIsBuyComplete);
            Assert.True(cArmor.m_bIsBuyComplete);
            // The item carries its table's sequence, 502, and the 30 cost set in LimitTable.
            Assert.Equal(502, cSword.m_nSequence);
            Assert.Equal(30f, cSword.getCost());
        }

        /// <summary>The loading screen the game keeps up; a purchase holds its centre mark.</summary>
        static UILoadingCenterRound MakeLoadingScreen()
        {
            // AddComponent on an inactive object defers UILoading's Awake and OnEnable, so every
            // reference below is wired before they run at SetActive(true).
            GameObject gObj = new GameObject("UILoading");
            gObj.SetActive(false);
            UILoading cLoading = gObj.AddComponent<UILoading>();
            cLoading.m_cCenterRound = new GameObject("CenterRound").AddComponent<UILoadingCenterRound>();
            UILoadingProgressBar cBar = new GameObject("ProgressBar").AddComponent<UILoadingProgressBar>();
            cBar.m_cProgressBar = cBar.gameObject.AddComponent<UIProgressBar>();
            cBar.m_lblPercent = cBar.gameObject.AddComponent<UILabel>();
            cLoading.m_cProgressBar = cBar;
            cLoading.m_cUILoadingImageCut = new GameObject("ImageCut").AddComponent<UILoadingImageCut>();
            UILoadingUnitAnimation cUnit = new GameObject("UnitAnimation").AddComponent<UILoadingUnitAnimation>();
            cUnit.m_lblLoadingText = cUnit.gameObject.AddComponent<UILabel>();
            cLoading.m_cUnitAnimation = cUnit;
            UILoading3DHero c3d = new GameObject("3DHero").AddComponent<UILoading3DHero>();
            c3d.m_cPVP = c3d.gameObject.AddComponent<UILoading3DHero_PVP>();
            c3d.m_cPVP.m_lblMyName = new GameObject("MyName").AddComponent<UILabel>();
            c3d.m_cPVP.m_lblEnemyName = new GameObject("EnemyName").AddComponent<UILabel>();
            c3d.m_cPVP.m_sprMyHero = new GameObject("MyHero").AddComponent<UISprite>();
            c3d.m_cPVP.m_sprEnemyHero = new GameObject("EnemyHero").AddComponent<UISprite>();
            c3d.m_cArena = new GameObject("Arena").AddComponent<UILoadingArena>();
            c3d.m_cArena.m_lblMyName = new GameObject("ArenaMyName").AddComponent<UILabel>();
            c3d.m_cArena.m_lblEnemyName = new GameObject("ArenaEnemyName").AddComponent<UILabel>();
            c3d.m_cArena.m_gObjVS = new GameObject("VS");
            c3d.m_cArena.m_gObjMyTalk = new GameObject("MyTalk");
            c3d.m_cArena.m_gObjEnemyTalk = new GameObject("EnemyTalk");
            cLoading.m_c3dHero = c3d;
            gObj.SetActive(true);
            // Registered with LoadingInstance so the purchase code reaches the centre mark whose
            // m_bIsRetain the test reads.
            SingletonTemplate<LoadingInstance>.Instance.m_cLoading = cLoading;
            return cLoading.m_cCenterRound;
        }

        [Fact]
        public void PurchaseTheStoreDoesNotCompleteGrantsNothingAndReleasesTheShop()
        {
            UILoadingCenterRound cHold = MakeLoadingScreen();
            StoreSkus(Sku("test.gems.100", "0.99"));
            // A known balance that must still be 50 at the end.
            UserInfo.getInstance().m_cAccountInfo.cash = 50;
            IAPInstance cIAP = SingletonTemplate<IAPInstance>.Instance;
            // Pending purchases and verify results start empty; both must still be empty after the
            // store fails to complete.
            IAPInstance.m_listPurchases = new List<Purchases>();
            IAPInstance.m_listVerifyResult = new List<Purchase>();

            // what BuyProduct does before its register request goes out
            cIAP.SetShopEventBlock(true);
            cIAP.m_strInGameProductID = "test.gems.100";
            // Blocking the shop sets the centre mark's hold, which the failed purchase must
            // release.
            Assert.True(cHold.m_bIsRetain);

            // the server's register reply reaches the billing handler, whose success starts the store purchase
            PacketBilling cBilling = new GameObject("PacketBilling").AddComponent<PacketBilling>();
            cBilling.m_strPacketName = "REGIST_IN_APP_PURCHASE";
            cBilling.m_strPacketURL = Settings.GAME_SERVER_URL + "REGIST_IN_APP_PURCHASE";
            cBilling.m_dgProcessSuccessFunc = cIAP.RegisterResult;
            cBilling.m_dgProcessFailFunc = cIAP.RegisterFailed;
            // The reply carries result code 0 both at its top level and inside OrderData, the form
            // the test treats as a successful register.
            cBilling.recvPacket("{\"PROTOCOL_PARAM_RESULT_CODE\":0,\"OrderData\":{\"result\":0,\"transactionId\":7001,\"applicationId\":\"A1062\",\"productId\":\"test.gems.100\"}}");
            // Five engine frames let the frame-driven purchase work run before the checks.
            EngineLoop.RunFrames(5);

            // The raw reply is kept. The checks after it show that the store's non-completion
            // granted nothing: no hold, no pending purchase or verify result, cash still 50, no
            // charge and no bought package.
            Assert.Contains("OrderData", cIAP.m_strServerResponse);
            Assert.False(cHold.m_bIsRetain);
            Assert.Empty(IAPInstance.m_listPurchases);
            Assert.Empty(IAPInstance.m_listVerifyResult);
            Assert.Equal(50, UserInfo.getInstance().m_cAccountInfo.cash);
            Assert.Equal(0, UserInfo.getInstance().recentlyData.charging);
            Assert.Empty(ManagerBase<ShopDataManager>.getInstance().m_dicBoughtCashPackageList);
        }
    }

    /// <summary>
    /// The host's tour "shop" from the lobby: a gold summon and an event sale bought, a cash product left unpaid, the
    /// attendance reward mailed and claimed from the mail box, the daily summon's achievement reward claimed once.
    /// </summary>
    public class ShopTourTests : HostRun
    {
        [Fact]
        public void TourShop_BuysWithGold_LeavesCashUnpaid_ClaimsEachRewardOnce()
        {
            // Drive must succeed before the tour; the account is snapshot afterwards so only the
            // tour's changes are measured.
            Assert.True(Program.Drive());
            GameApiServer.Account account = GameApiServer.Find(GlobalVariables.g_strAccountID);
            int gold = account.Gold, cash = account.Cash, items = account.Items.Count;

            Assert.True(Program.RunTour("shop"));

            // 600 for the summon and 100 for the sale; 100 from the attendance mail and 100 from the daily summon's achievement, once each
            Assert.Equal(gold - 600 - 100 + 100 + 100, account.Gold);
            // The client's copy of gold must match the server's account.
            Assert.Equal(gold - 600 - 100 + 100 + 100, UserInfo.getInstance().m_cAccountInfo.gold);
            // The cash product was left unpaid, so cash is unchanged.
            Assert.Equal(cash, account.Cash);
            // Skip(items) looks only at items added during the tour, in the order they were added.
            Assert.Equal(new long[] { 120000002, 120000001 }, account.Items.Skip(items).Select(x => Convert.ToInt64(x["code"])));
            Assert.Equal(1, account.LoginDays);
            // the daily summon (achievement 7) was counted by the summon and its reward paid once
            Assert.Equal(2, Convert.ToInt32(account.Achievements.Single(x => Convert.ToInt64(x["achieveId"]) == 7)["status"]));
        }
    }
}
