using System;
using System.IO;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The hero screens: the host's "heroes" tour from the lobby through the hero, produce, team and jewel
    /// screens, and what the API stand-in then holds for the account.
    /// </summary>
    public class HeroesTests : HostRun
    {
        static long Count(GameApiServer.Account _cAccount, long _nCode)
        {
            return _cAccount.Items.Where(x => Convert.ToInt64(x["code"]) == _nCode).Sum(x => Convert.ToInt64(x["count"]));
        }

        [Fact]
        public void HeroesTour_EquipsEnchantsSellsCraftsAndStoresTheFormation()
        {
            Assert.True(Program.Drive());
            Assert.True(Program.RunTour("heroes"));

            GameApiServer.Account a = GameApiServer.Find(GlobalVariables.g_strAccountID);
            // 1000 - 150 (helm enchant, one material) + 100 (first sword) - 900 (armour) + 100 (a red jewel)
            Assert.Equal(150, a.Gold);
            Assert.Equal(150, UserInfo.getInstance().m_cAccountInfo.gold);
            Assert.Equal(1L, Convert.ToInt64(a.Items.Single(x => Convert.ToInt64(x["sequence"]) == 3)["characterCode"]));
            Assert.Equal(10, Convert.ToInt32(a.Items.Single(x => Convert.ToInt64(x["sequence"]) == 2)["enchantExp"]));
            Assert.Equal(0, Count(a, 110000001) + Count(a, 110000003) + Count(a, 300000001) + Count(a, 300000003));
            Assert.Equal(1, Count(a, 120000002));
            Assert.Equal(1, Count(a, 600000001));
            Assert.Equal(new[] { 1, 0, 0, 0 }, a.Formation);

            // The team screen's change is stored at once: the knight out again.
            UITeamManage cTeam = (UITeamManage)UI_Manager.Instance.OpenView(eUI_InstanceType.EUI_TEAM_MANAGE);
            cTeam.OnTouchHeroOptionSlot(cTeam.m_cHeroOptions.GetOptionSlot(1));
            EngineLoop.RunFrames(5);
            Assert.Equal(new[] { 0, 0, 0, 0 }, a.Formation);
            Assert.Equal(1, GameApiServer.Log.Count(l => l.StartsWith(PacketBase.C2S_ITEM_COMPOSE_REQ)));
        }

        /// <summary>An avatar whose model (at Test/name) holds a child of its name.</summary>
        static EquipmentInfo Avatar(string _strName)
        {
            EquipmentInfo cAvatar = new EquipmentInfo();
            cAvatar.m_eBaseType = ITEMTYPE.eBASE.AVATAR;
            cAvatar.setResPath(0, "Test/" + _strName);
            EngineLoop.RegisterResource("Test/" + _strName, () =>
            {
                GameObject gObjModel = EngineLoop.MakeAsset(_strName);
                EngineLoop.MakeAsset(_strName).transform.parent = gObjModel.transform;
                return gObjModel;
            });
            return cAvatar;
        }

        [Fact]
        public void ChangeWeapon_WithAnAvatarsUid_ShowsThatAvatar_NotTheWornCostume()
        {
            ItemManager cItems = ManagerBase<ItemManager>.getInstance();
            cItems.addCacheItem(200000901, Avatar("AskedAvatar"));
            cItems.addCacheItem(200000902, Avatar("WornCostume"));
            InvenHeroInfo cHero = new InvenHeroInfo { code = 1, costumeCode = 200000902 };
            GameObject gObjModel = new GameObject("model");
            gObjModel.transform.parent = new GameObject("stage").transform;

            ChangeItemLook.changeWeapon(ref gObjModel, COMMONTYPE.eCLASS.KNIGHT, cHero, 200000901);

            Assert.Equal("stage", gObjModel.transform.parent.name);
            Assert.Equal(1, gObjModel.transform.parent.childCount);
            Assert.NotNull(gObjModel.transform.Find("AskedAvatar"));
        }

        [Fact]
        public void FreeArenaLineUps_SkipAHeroNoLongerHeld_AndTakeOnlyTheOpponentsFormation()
        {
            Assert.True(Program.Drive());
            eGAMEMODE eMode = GlobalVariables.g_eGameMode;
            UIArena.eMode eArenaMode = GlobalVariables.g_eArenaMode;
            OtherHeroManager cOther = BaseListManager<OtherHeroManager, InvenHeroInfo, long>.getInstance();
            try
            {
                GlobalVariables.g_eGameMode = eGAMEMODE.PVP;
                GlobalVariables.g_eArenaMode = UIArena.eMode.FREE;
                // My formation still lists a hero that is no longer in the inventory.
                UserInfo.getInstance().m_cAccountInfo.formation = new[] { 999, 0, 0, 0 };
                // The opponent holds two heroes; only the first is in its formation.
                cOther.Clear();
                cOther.m_dicPlayOtherHeroList.Clear();
                Account cRival = new Account();
                cRival.nickName = "rival";
                cRival.formation1 = 1;
                ArenaMatchingInfo cMatching = new ArenaMatchingInfo();
                cMatching.m_cAccount = cRival;
                cOther.SetMatchingInfo(cMatching);
                cOther.setValue(1, new InvenHeroInfo { code = 1, m_strUserNickName = "rival" });
                cOther.setValue(2, new InvenHeroInfo { code = 2, m_strUserNickName = "rival" });

                InGamePreLoadingProcess cLoading = new GameObject("loading").AddComponent<InGamePreLoadingProcess>();
                typeof(InGamePreLoadingProcess).GetMethod("SetHeroPlayList", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(cLoading, null);

                Assert.Empty(cLoading.m_listPlayAllyList);
                Assert.Equal(new[] { 1 }, cLoading.m_listPlayEnemyList.Select(x => x.code));
                Assert.Equal(0, cLoading.m_listPlayEnemyList[0].m_nFormation);
            }
            finally
            {
                GlobalVariables.g_eGameMode = eMode;
                GlobalVariables.g_eArenaMode = eArenaMode;
                cOther.Clear();
                cOther.m_dicPlayOtherHeroList.Clear();
                cOther.SetMatchingInfo(null);
            }
        }
    }
}
