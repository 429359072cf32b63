/*
 * Tests the client's item handling. Item records built by MakeItem go through
 * setItemList_FromServer, and server replies are fed to a PacketItem so its handlers apply equips,
 * enchants and costs. Other tests check stack updates, new-item tracking, the full-inventory
 * check, auto-equip, page placement under two sort orders and craft recipes against
 * InvenItemManager and CraftManager. xUnit creates a new instance for each test, so the
 * constructor's reset and its single registered knight are where every test starts.
 */
using System.Collections.Generic;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Heroes and items: the inventory the server fills, equipping and enchanting through the item
    /// handler's replies, selling, the inventory sort and craft materials.
    /// </summary>
    public class ItemTests
    {
        const int KNIGHT = 1;
        const int SWORD_1 = 110000001, SWORD_2 = 110000002, BOW_1 = 110000003, HELM_1 = 120000001;
        const int IRON_ORE = 300000001, WOOD_PLANK = 300000002;
        const int SOUL_ARMOR_1 = 200000001;

        /// <summary>
        /// With m_bFirstSet true, deliveries count as the first load and are not recorded as new.
        /// </summary>
        public ItemTests()
        {
            GameWorld.Start();
            InvenItemManager.getInstance().clearValues();
            InvenItemManager.getInstance().m_bFirstSet = true;
            InvenHeroManager.getInstance().clearValues();
            ManagerBase<CraftManager>.getInstance().clearValues();
            UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
            UI_Manager.Instance.cTopBar = new GameObject("TopBar").AddComponent<UITopBar>();

            // The one hero every test uses, with code and UID 1 and the knight class.
            InvenHeroInfo cKnight = new InvenHeroInfo();
            cKnight.code = KNIGHT;
            cKnight.m_cHeroInfo = new HeroInfo();
            cKnight.m_cHeroInfo.m_nUID = KNIGHT;
            cKnight.m_cHeroInfo.m_eClassType = COMMONTYPE.eCLASS.KNIGHT;
            InvenHeroManager.getInstance().setValue(KNIGHT, cKnight);
        }

        static Item MakeItem(long _lSeq, int _nCode, int _nCount = 1, int _nOwner = 0)
        {
            Item cItem = new Item();
            cItem.sequence = _lSeq;
            cItem.code = _nCode;
            // type is the code's leading digit when that digit is 1 or 8, and 3 otherwise:
            // 110000001 gives 1, 300000001 gives 3, and 200000001 also gives 3, which is why the
            // soul armour test sets its type by hand.
            cItem.type = (_nCode / 100000000 == 1 || _nCode / 100000000 == 8) ? _nCode / 100000000 : 3;
            cItem.count = _nCount;
            cItem.characterCode = _nOwner;
            return cItem;
        }

        static void Give(params Item[] _arrItems)
        {
            // Copied into a List because setItemList_FromServer takes it by ref.
            List<Item> list = new List<Item>(_arrItems);
            InvenItemManager.getInstance().setItemList_FromServer(ref list);
        }

        /// <summary>Hands a reply to the item handler the way NetworkInstance does after the request.</summary>
        static PacketItem Reply(string _strRequest, string _strJson, BaseDelegate.delegateFunc _dgSuccess = null)
        {
            // The URL is the game server URL with the request name appended.
            PacketItem cPacket = new GameObject("PacketItem").AddComponent<PacketItem>();
            cPacket.m_strPacketName = _strRequest;
            cPacket.m_strPacketURL = Settings.GAME_SERVER_URL + _strRequest;
            cPacket.m_dgProcessSuccessFunc = _dgSuccess;
            // Three frames run after the reply so that work the component does in its frame
            // updates is done before the asserts.
            cPacket.recvPacket(_strJson);
            EngineLoop.RunFrames(3);
            return cPacket;
        }

        /// <summary>
        /// Looked up on every access, so the asserts always see the manager's current entry.
        /// </summary>
        static InvenHeroInfo Knight { get { return InvenHeroManager.getInstance().getValueWithKey(KNIGHT); } }

        [Fact]
        public void EquipReplyPutsTheItemInItsHerosSlot()
        {
            Give(MakeItem(1001, SWORD_1), MakeItem(1002, HELM_1));

            // a10 lists sequence and characterCode pairs; characterCode 1 puts both items on the
            // knight.
            Reply(PacketBase.C2S_ITEM_EQUIP_ON_REQ, "{\"A2C_COMMON_RESULT_VALUE\":0,\"a10\":[{\"sequence\":1001,\"characterCode\":1},{\"sequence\":1002,\"characterCode\":1}]}");

            InvenItemInfo cSword = InvenItemManager.getInstance().getValueWithKey(1001);
            // The knight's right-hand slot must hold the very InvenItemInfo instance stored in the
            // inventory.
            Assert.Same(cSword, Knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND));
            Assert.Equal(1002, Knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.HEAD).m_lSequence);
            Assert.True(cSword.m_bIsEquip);
            Assert.Equal(KNIGHT, cSword.cItem.characterCode);
            // item_power 50 (sword) + 30 (helm)
            Assert.Equal(80, Knight.GetBattlePower(true));
        }

        [Fact]
        public void UnequipAndSwapReplyFreesTheOldItem()
        {
            Give(MakeItem(1001, SWORD_1, 1, KNIGHT), MakeItem(1003, SWORD_2));
            // setCharacterItemList attaches items whose characterCode names a hero, so the sword
            // starts out worn.
            InvenItemManager.getInstance().setCharacterItemList();
            Assert.Equal(1001, Knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND).m_lSequence);

            // In a single reply, characterCode 0 takes 1001 off and 1003 goes on.
            Reply(PacketBase.C2S_ITEM_EQUIP_ON_REQ, "{\"A2C_COMMON_RESULT_VALUE\":0,\"a10\":[{\"sequence\":1001,\"characterCode\":0},{\"sequence\":1003,\"characterCode\":1}]}");

            InvenItemInfo cOld = InvenItemManager.getInstance().getValueWithKey(1001);
            Assert.False(cOld.m_bIsEquip);
            Assert.Equal(0, cOld.cItem.characterCode);
            Assert.Equal(1003, Knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND).m_lSequence);
            // Only one item remains equipped, so the old sword left the slot instead of staying
            // beside the new one.
            Assert.Single(Knight.m_cEquipItem);
        }

        [Fact]
        public void RefusedEquipReplyChangesNothing()
        {
            Give(MakeItem(1001, SWORD_1));
            object[] failed = null;
            PacketItem cPacket = new GameObject("PacketItem").AddComponent<PacketItem>();
            // The fail delegate receives the reply's arguments, with the result code first.
            cPacket.m_dgProcessFailFunc = _args => failed = _args;

            cPacket.m_strPacketName = PacketBase.C2S_ITEM_EQUIP_ON_REQ;
            cPacket.m_strPacketURL = PacketBase.C2S_ITEM_EQUIP_ON_REQ;
            // Result 17 is nonzero, so the reply counts as refused and its a10 list must not be
            // applied.
            cPacket.recvPacket("{\"A2C_COMMON_RESULT_VALUE\":17,\"a10\":[{\"sequence\":1001,\"characterCode\":1}]}");
            EngineLoop.RunFrames(3);

            Assert.NotNull(failed);
            Assert.Equal(17, failed[0]);
            Assert.Null(Knight.getEquipItemInfo(EQUIPMENTTYPE.eEQUIP.RIGHT_HAND));
            Assert.False(InvenItemManager.getInstance().getValueWithKey(1001).m_bIsEquip);
        }

        [Fact]
        public void EnchantReplyReplacesTheItemAndPaysTheCost()
        {
            Give(MakeItem(1001, SWORD_1, 1, KNIGHT));
            InvenItemManager.getInstance().setCharacterItemList();
            UserInfo.getInstance().m_cAccountInfo.gold = 1000;
            object[] result = null;

            // The reply carries the upgraded item record (its code is now SWORD_2), new enchant
            // experience of 40, a gold cost of 200 and level 2.
            Reply(PacketBase.C2S_ITEM_ENCHANT_REQ,
                "{\"A2C_COMMON_RESULT_VALUE\":0,\"A2C_ITEM_ENCHANT_INVEN\":{\"sequence\":1001,\"code\":110000002,\"type\":1,\"count\":1,\"characterCode\":1}," +
                "\"A2C_ITEM_ENCHANT_EXP\":40,\"A2C_COMMON_COST_TYPE\":" + (int)COMMONTYPE.eCOSTTYPE.GOLD + ",\"A2C_COMMON_COST_VALUE\":200,\"A2C_ITEM_LVL\":2}",
                _args => result = _args);

            InvenItemInfo cSword = InvenItemManager.getInstance().getValueWithKey(1001);
            Assert.Equal(SWORD_2, cSword.m_nUID);
            Assert.Equal(40, cSword.cItem.enchantExp);
            Assert.Equal(120, cSword.getTotalItemScore());
            // 1000 gold minus the 200 cost.
            Assert.Equal(800, UserInfo.getInstance().m_cAccountInfo.gold);
            Assert.NotNull(result);
            // The success delegate receives the replaced item and the new level.
            Assert.Same(cSword, result[0]);
            Assert.Equal(2, result[1]);
        }

        [Fact]
        public void SellingAStackLowersItsCountAndSellingTheRestRemovesIt()
        {
            Give(MakeItem(2001, IRON_ORE, 5));
            InvenItemInfo cSold = new InvenItemInfo();
            cSold.cItem = MakeItem(2001, IRON_ORE, 2);

            // The sold record's count becomes the stack's count: 5 in stock and a record carrying
            // 2 leave 2.
            InvenItemManager.getInstance().DecreaseInvenStackItem(ref cSold);
            Assert.Equal(2, InvenItemManager.getInstance().GetItemCountWithUID(IRON_ORE));

            cSold.cItem = MakeItem(2001, IRON_ORE, 0);
            // A count of 0 removes the entry with sequence 2001 entirely.
            InvenItemManager.getInstance().DecreaseInvenStackItem(ref cSold);
            Assert.Null(InvenItemManager.getInstance().getValueWithKey(2001));
            Assert.Equal(0, InvenItemManager.getInstance().GetItemCountWithUID(IRON_ORE));
        }

        [Fact]
        public void StackableItemsFromTheServerUpdateTheStoredStackInsteadOfAddingOne()
        {
            Give(MakeItem(2001, IRON_ORE, 5), MakeItem(2002, IRON_ORE, 3));
            InvenItemInfo cStack = InvenItemManager.getInstance().getValueWithKey(2001);

            // A second delivery of sequence 2001 updates the existing stack in place: its 9 plus
            // the other stack's 3 gives 12, still in two entries.
            Give(MakeItem(2001, IRON_ORE, 9));

            Assert.Same(cStack, InvenItemManager.getInstance().getValueWithKey(2001));
            Assert.Equal(12, InvenItemManager.getInstance().GetItemCountWithUID(IRON_ORE));
            Assert.Equal(2, InvenItemManager.getInstance().Count());
        }

        [Fact]
        public void ItemsArrivingAfterTheFirstLoadAreRecordedAsNewOnce()
        {
            List<long> listSeen = new List<long>();
            // Sequences of newly arrived items are recorded in this list.
            UserInfo.getInstance().m_Identified_Inven_List = listSeen;
            Give(MakeItem(1001, SWORD_1));
            // Nothing is recorded while m_bFirstSet is true.
            Assert.Empty(listSeen);

            InvenItemManager.getInstance().m_bFirstSet = false;
            Give(MakeItem(1002, SWORD_2), MakeItem(2001, IRON_ORE, 3));
            Give(MakeItem(2001, IRON_ORE, 4));

            // The second delivery of 2001 is not recorded again, so each sequence appears only
            // once.
            Assert.Equal(new List<long> { 1002, 2001 }, listSeen);
        }

        [Fact]
        public void ARareSoulArmourInALaterBatchCountsOnceTowardTheGuide()
        {
            GameWorld.ConnectToApi();
            Assert.Equal("success", GameWorld.Send(DefineBase.SENDTYPE_LOGIN, "item-tests-player", "local", "KR", 1, "001/000/000", string.Empty)[0]);
            // An S-grade guide in progress, counting soul armour obtained, made the current normal
            // guide before the items arrive.
            AchievementGuideInfo cGuide = new AchievementGuideInfo();
            cGuide.UID = 900;
            cGuide.PREV_ACHIEVE_UID = 0;
            cGuide.CONDITION_TYPE = AchievementGuideInfo.eConditionType.SKILLARMOR;
            cGuide.ACTION_TYPE = AchievementGuideInfo.eActionType.OBTAIN_COUNT;
            cGuide.GRADE_TYPE = AchievementGuideInfo.eGradeType.S;
            cGuide.CURRENT_CONDITION.STATUS = AchieveGuide.eStatus.PROGRESS;
            ManagerBase<AchievementGuideManager>.getInstance().addCacheItem(0, cGuide.UID, cGuide);
            ManagerBase<AchievementGuideManager>.getInstance().GetCurrentGuide(AchievementGuideInfo.eType.NORMAL);
            InvenItemManager.getInstance().m_bFirstSet = false;
            Item cSoulArmour = MakeItem(4001, SOUL_ARMOR_1);
            cSoulArmour.type = (int)ITEMTYPE.eBASE.AVATAR;
            // Log entries from before this point are skipped, so only requests caused by this
            // batch are counted.
            int nLog = GameApiServer.Log.Count;

            // the rare soul armour, then two more items of the same batch
            Give(cSoulArmour, MakeItem(1001, SWORD_1), MakeItem(2001, IRON_ORE, 3));
            // Sixty frames leave time for any update request to be sent.
            EngineLoop.RunFrames(60);

            // Only the soul armour fits the guide, so exactly one update is logged for the whole
            // batch.
            Assert.Single(GameApiServer.Log.GetRange(nLog, GameApiServer.Log.Count - nLog), x => x.StartsWith(NetCmd.CMD_STR_ACHIEVE_GUIDE_UPDATE));
            cGuide.CURRENT_CONDITION.STATUS = AchieveGuide.eStatus.ALL_COMPLETE;
        }

        [Fact]
        public void InventoryIsFullOnlyPastTheSlotCountAndWornItemsTakeNoSlot()
        {
            // Three slots; sequence 1003 is worn by the knight and takes none of them.
            UserInfo.getInstance().m_cAccountInfo.invenSlot = 3;
            Give(MakeItem(1001, SWORD_1), MakeItem(1002, SWORD_2), MakeItem(1003, HELM_1, 1, KNIGHT), MakeItem(2001, IRON_ORE, 50));

            // The two unworn equipment items use two of the three slots: one more makes three,
            // which is not full, and two more make four, which is past the count.
            Assert.False(InvenItemManager.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 1));
            Assert.True(InvenItemManager.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_EQUIPMENT, 2));
            Assert.False(InvenItemManager.getInstance().IsFull_Inventory(UIInventoryItemList.eItemListType.ILT_JEWEL, 100));
        }

        [Fact]
        public void AutoEquipPicksTheStrongestFreeItemPerSlotOnlyWhenItBeatsTheWornOne()
        {
            Give(MakeItem(1001, SWORD_1, 1, KNIGHT), MakeItem(1002, SWORD_2), MakeItem(1003, BOW_1), MakeItem(1004, HELM_1));
            InvenItemManager.getInstance().setCharacterItemList();
            Dictionary<long, long> dicAuto = null;

            // dicAuto maps each item to put on to the sequence it replaces, with 0 for an empty
            // slot; for this inventory the call returns true.
            Assert.True(InvenItemManager.getInstance().CheckAutoEquipList(COMMONTYPE.eCLASS.KNIGHT, ref dicAuto));

            // sword 2 (120) replaces the worn sword 1 (50) over the bow (60); the helm fills the empty head
            Assert.Equal(2, dicAuto.Count);
            Assert.Equal(1001, dicAuto[1002]);
            Assert.Equal(0, dicAuto[1004]);
        }

        [Fact]
        public void InventorySortedByBattlePowerPutsTheWeakestItemOnTheNextPage()
        {
            // Fifteen sword 2s of power 120 and one sword 1 of power 50, delivered in one batch.
            List<Item> list = new List<Item>();
            for (int i = 0; i < 15; ++i)
                list.Add(MakeItem(3000 + i, SWORD_2));
            list.Add(MakeItem(2999, SWORD_1));
            InvenItemManager.getInstance().setItemList_FromServer(ref list);
            UIInventoryItemList cList = MakeItemList();

            // Sorted by power, the sword 1 comes 16th and lands on page 1, while sword 3007 ties
            // with the other swords and stays on page 0.
            cList.ShowItemPage(2999, UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
            Assert.Equal(1, cList.m_nPageNum);

            cList.ShowItemPage(3007, UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
            Assert.Equal(0, cList.m_nPageNum);
        }

        [Fact]
        public void InventorySortedByGradeBreaksTiesByDescendingUidNotByPower()
        {
            List<Item> list = new List<Item>();
            for (int i = 0; i < 14; ++i)
                list.Add(MakeItem(3000 + i, SWORD_2));
            list.Add(MakeItem(2998, BOW_1));
            list.Add(MakeItem(2999, HELM_1));
            InvenItemManager.getInstance().setItemList_FromServer(ref list);
            UIInventoryItemList cList = MakeItemList();
            // The current list type is set on the list before the first ShowItemPage call here.
            cList.m_eCurListItemType = UIInventoryItemList.eItemListType.ILT_EQUIPMENT;

            // by power the bow (60) is 15th and the helm (30) 16th
            cList.ShowItemPage(2999, UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
            Assert.Equal(1, cList.m_nPageNum);

            // by grade both are grade 1 after the 14 grade 2 swords; the helm's UID is the higher
            cList.m_eSortType = UIInventorySort.eSortType.SORT_GRADE;
            cList.ShowItemPage(2999, UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
            // Descending UID puts the helm (120000001) 15th, on page 0, and the bow (110000003)
            // 16th, on page 1, reversing their order by power.
            Assert.Equal(0, cList.m_nPageNum);
            cList.ShowItemPage(2998, UIInventoryItemList.eItemListType.ILT_EQUIPMENT);
            Assert.Equal(1, cList.m_nPageNum);
        }

        /// <summary>
        /// A bare list with only its two page buttons set, built fresh for each sort test.
        /// </summary>
        static UIInventoryItemList MakeItemList()
        {
            UIInventoryItemList cList = new GameObject("ItemList").AddComponent<UIInventoryItemList>();
            cList.m_BtnPageL = new GameObject("PageL").AddComponent<UIOneButtonInstance>();
            cList.m_BtnPageR = new GameObject("PageR").AddComponent<UIOneButtonInstance>();
            return cList;
        }

        [Fact]
        public void CraftRecipeReadsItsMaterialsAndCountsTheHeldOnes()
        {
            // The recipe is looked up by the code of the item it makes.
            CraftInfo cRecipe = ManagerBase<CraftManager>.getInstance().getItem<CraftInfo>(SWORD_1);

            List<CraftMaterial> listMaterial = cRecipe.getCraftMaterialList();
            Assert.Equal(2, listMaterial.Count);
            Assert.Equal(IRON_ORE, listMaterial[0].m_nDefaultMaterialUID);
            Assert.Equal(3, listMaterial[0].m_nMaterialAmount);
            Assert.Equal(WOOD_PLANK, listMaterial[1].m_nDefaultMaterialUID);
            Assert.Equal(2, listMaterial[1].m_nMaterialAmount);

            Give(MakeItem(2001, IRON_ORE, 2), MakeItem(2002, IRON_ORE, 1), MakeItem(2003, WOOD_PLANK, 1));
            // The possessed count adds up every stack of the material: 2 plus 1 gives 3 iron ore.
            Assert.Equal(3, listMaterial[0].getPossessedMaterialCount());
            // Only 1 of the 2 wood planks needed is held, so the recipe is short.
            Assert.False(cRecipe.IsEnoughMaterial());

            // Redelivering sequence 2003 with count 2 updates that stack to 2, which meets the
            // need.
            Give(MakeItem(2003, WOOD_PLANK, 2));
            Assert.True(cRecipe.IsEnoughMaterial());
        }

        [Fact]
        public void CraftRecipeListsOnlyFilledMaterialColumnsAndIsFoundByItsBestItem()
        {
            CraftInfo cRecipe = ManagerBase<CraftManager>.getInstance().getItem<CraftInfo>(BOW_1);

            // The bow recipe has a single material, needing 4 of it.
            Assert.Single(cRecipe.getCraftMaterialList());
            Assert.Equal(4, cRecipe.getCraftMaterialList()[0].m_nMaterialAmount);
            // the sword 2 is the best grade the sword 1 recipe makes
            Assert.Equal(SWORD_1, ManagerBase<CraftManager>.getInstance().getCraftInfo_BasicItem(SWORD_2).m_nUID);
        }
    }
}
