using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The shipped string and resource tables, loaded by the login scene's own path, and the ManagerBase
    /// managers reading their rows from the database through SQLiteManager.
    /// </summary>
    public class DataTests
    {
        public DataTests()
        {
            GameWorld.Start();
            StringsManager.getInstance().clearValues();
            ResourceManager.getInstance().clearValues();
            ItemManager.getInstance().clearValues();
            ShopDataManager.getInstance().clearValues();
            SkillManager.getInstance().clearValues();
        }

        /// <summary>
        /// What the login scene does once the patch files are in: LoginScript.StartBundleLoading opens the
        /// downloaded database and hands the 26 table files to ParserListManager (StringsParser,
        /// ResourceParser); frames run until the last table (Resources.xml, resource slot 6) is in.
        /// </summary>
        static void LoadTablesAsLoginDoes()
        {
            // The patch download puts the database in the download folder, where LoginScript opens it.
            string db = Common.Util.getDownloadDataPath("BugRaid.sqlite", null);
            Directory.CreateDirectory(Path.GetDirectoryName(db));
            File.Copy(Common.Util.getStreamingAssetsDataPath("BugRaid.sqlite"), db, true);

            // The login scene is entered from the intro scene.
            AssetBundleManager.Instance.m_bFromIntroScene = true;
            GameObject root = new GameObject("Login");
            root.SetActive(false);
            LoginScript login = root.AddComponent<LoginScript>();
            // Its Start begins the platform sign-in chain, which is not part of this job.
            login.enabled = false;
            login.m_gObjCopyRignt = new GameObject("CopyRight");
            login.m_lblVersion = new GameObject("Version").AddComponent<UILabel>();
            root.SetActive(true);

            login.StartCoroutine(login.StartBundleLoading());
            Assert.True(EngineLoop.RunUntil(() => ResourceManager.getInstance().getValue(ResourceManager.IDX_ETC, "Bg_Field_1") != null, 600));
            Assert.True(SQLiteManager.getInstance.IsOpen);
        }

        [Fact]
        public void LoginLoad_FillsStringAndResourceTables_AndManagersReadRowsThroughSQLite()
        {
            LoadTablesAsLoginDoes();

            StringsManager strings = StringsManager.getInstance();
            Assert.Equal("OK", strings.getStrings(StringsManager.IDX_STRINGS, "UI_OK"));
            Assert.Equal("Sword 1", strings.getStrings(StringsManager.IDX_ITEM, "ITEM_SWORD_1"));
            // Strings_th-th.xml is both position 12 (monster strings) and 23 (building resources).
            Assert.Equal("Slime", strings.getStrings(StringsManager.IDX_MONSTER, "MONSTER_SLIME"));
            ResourceManager resources = ResourceManager.getInstance();
            Assert.Equal("ART/MODELS/WEAPON/Sword_1", resources.getValue(ResourceManager.IDX_EFFECT, "Sword_1"));
            Assert.Equal("ATLAS/Shop_Atlas", resources.getValueAtlasPath("Icon_Gold"));
            Assert.Equal("gold", resources.getValueSpriteName("Icon_Gold"));
            Assert.Equal("Slime", resources.getValue(ResourceManager.IDX_BUILDING, "MONSTER_SLIME"));
            Assert.Equal("TEXTURE/BG/Bg_Field_1", resources.getValueTexturePath("Bg_Field_1"));

            // Rows from the database, their names from the string tables.
            ItemBase sword = ItemManager.getInstance().getItem(110000001);
            Assert.Equal("Sword 1", sword.m_strName);
            Assert.Equal(100, sword.m_nSellPrice);
            MonsterInfo slime = MonsterManager.getInstance().getItem<MonsterInfo>(10210321);
            Assert.Equal("Slime", slime.m_strName);
            Assert.Equal(150f, slime.getStatValue(ITEMTYPE.eOPTION.HEALTH_POINT));
            // The monster id's digit fields: chapter 02, stage 03, wave 2.
            Assert.Equal(2, slime.m_nChapter);
            Assert.Equal(3, slime.m_nStageIdx);
            Assert.Equal(2, slime.m_nWaveIdx);
            SkillInfo strike = SkillManager.getInstance().getItem<SkillInfo>((int)SkillManager.eSKILLTABLETYPE.SKILL, 1001);
            Assert.Equal(strings.getStrings(StringsManager.IDX_SKILL, "SKILL_STRIKE"), strike.m_strName);
            ShopGoldData gold = ShopDataManager.getInstance().getItem<ShopGoldData>(ShopDataManager.TYPE_GOLD, 2);
            Assert.Equal("Sack of Gold", gold.m_strName);
            Assert.Equal(6000, gold.m_nCount);
            Assert.Equal("gold", gold.m_strIconName);
        }

        [Fact]
        public void SkillAbilityDescriptions_FromStringSlot2_ReachTheSkill()
        {
            LoadTablesAsLoginDoes();

            // Slot 2 holds SkillDesc entries, not plain strings.
            SkillDesc desc = StringsManager.getInstance().getValueSkillDesc(StringsManager.IDX_ABILLITYDESC, "SKILL_STRIKE_ABILITY");
            Assert.NotNull(desc);
            SkillInfo strike = SkillManager.getInstance().getItem<SkillInfo>((int)SkillManager.eSKILLTABLETYPE.SKILL, 1001);
            Assert.Equal("Deals 150% damage.", strike.GetSkillDescription(1));
        }

        [Fact]
        public void EncryptedTable_IsDecryptedWithTheSessionCipherBeforeParsing()
        {
            CryptoTests.SignIn();
            string xml = "<Strings><String key=\"ENC_KEY\" text=\"Sealed text\"/></Strings>";
            StringsParser parser = new StringsParser();

            // What ParserListManager calls for each file when the tables are ciphered (LoginScript's IS_DECRYPTOR).
            parser.loadXMLWithCryptStream(StringsManager.IDX_ETC, "NoIndex", "NoRow", AES128.AES.Encrypt(xml), "Strings.xml");
            // Plain XML passes through the same call.
            parser.loadXMLWithCryptStream(StringsManager.IDX_ETC, "NoIndex", "NoRow", xml.Replace("ENC_KEY", "PLAIN_KEY"), "Strings.xml");

            Assert.Equal("Sealed text", StringsManager.getInstance().getStrings(StringsManager.IDX_ETC, "ENC_KEY"));
            Assert.Equal("Sealed text", StringsManager.getInstance().getStrings(StringsManager.IDX_ETC, "PLAIN_KEY"));
        }

        [Fact]
        public void ItemManager_PicksEachItemsTableByUid_AndFetchesSeveralTablesAtOnce()
        {
            // The sword is cached by a single read first; the rest come from the tables.
            ItemBase sword = ItemManager.getInstance().getItem(110000001);
            // Weapon, armour, soul armour, costume and material each live in another table.
            Dictionary<int, ItemBase> items = ItemManager.getInstance().getItems(new List<int> { 110000001, 120000001, 200000001, 1100000001, 300000001 });

            Assert.Equal(5, items.Count);
            Assert.Same(sword, items[110000001]);
            Assert.Equal(100, items[110000001].m_nSellPrice);
            Assert.Equal(80, items[120000001].m_nSellPrice);
            Assert.Equal(300, items[200000001].m_nSellPrice);
            Assert.Equal(50, items[1100000001].m_nSellPrice);
            Assert.Equal(10, items[300000001].m_nSellPrice);
            // A UID no table holds gives nothing.
            Assert.Null(ItemManager.getInstance().getItem(110009999));
        }

        [Fact]
        public void TutorialTableLoadedAgain_ListsEachGuideOnce()
        {
            // one guide (apply type 2), open from level 1
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Common.Util.getStreamingAssetsDataPath("BugRaid.sqlite")))
            {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                cmd.CommandText = "CREATE TABLE Tutorial (\"Index\", \"Order\", ApplyType, Kind, Type, SkipBtn, Type1, Value1, Type2, Value2, AppCharEmotion, Target, BT_Fuc, PointValue, " +
                    "ResultType1, Index1, ResultType2, Index2, ResultType3, Index3, Value3, ResultType4, Index4, Value4, ResultType5, Index5, Value5);" +
                    "INSERT INTO Tutorial (\"Index\", \"Order\", ApplyType, Value1) VALUES (51, 1, 2, 1);";
                cmd.ExecuteNonQuery();
            }
            SqliteConnection.ClearAllPools();
            UserInfo.getInstance().m_cAccountInfo = new AccountDetail();
            UserInfo.getInstance().m_cAccountInfo.level = 1;
            GameObject root = new GameObject("TutorialManager");
            TutorialManager tutorial = root.AddComponent<TutorialManager>();
            tutorial.m_cHandler = root.AddComponent<TutorialHandler>();

            // The login's table load reads the tutorials on each sign-in.
            tutorial.LoadData();
            tutorial.LoadData();

            Assert.Single(tutorial.GetGuideList());
            Object.DestroyImmediate(root);
        }

        [Fact]
        public void SkillListOfAGroup_KeepsItsSkillsOnceTheGroupIsCollected()
        {
            List<int> skills = ActiveSkillsOfGroup(1001);

            // The skill tables are read anew, as on a table reload; the old group is collected.
            SkillManager.getInstance().clearValues();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            Assert.Equal(new List<int> { 1001, 1002 }, skills);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static List<int> ActiveSkillsOfGroup(int _nGroupUID)
        {
            return SkillManager.getInstance().getItem<SkillGroupInfo>((int)SkillManager.eSKILLTABLETYPE.GROUP, _nGroupUID).getSkillGroup(1);
        }
    }
}
