using System;
using System.IO;
using System.Linq;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lobby (issue 18): its world's buildings, each opening its screen through the game's own handler and closing again.</summary>
    public class LobbyTests : HostRun
    {
        [Fact]
        public void LobbyTour_BuildsTheWorld_AndEachBuildingOpensItsScreen()
        {
            Assert.True(Program.Drive());
            Assert.True(Program.RunTour("lobby"));

            UIMainLobbyWorld world = UIMainLobbyWorld.getInstance();
            MenuBuildingSlot[] slots = world.m_objBuildingName.GetComponentsInChildren<MenuBuildingSlot>(true);
            Assert.Equal(11, slots.Length);
            Assert.Equal(11, world.m_TransBuilding.GetComponentsInChildren<Transform>(true).Count(t => t.name.StartsWith("UI_")));
            UI_Manager ui = UI_Manager.Instance;
            foreach (eUI_InstanceType screen in new[] { eUI_InstanceType.EUI_GUILD_MAIN, eUI_InstanceType.EUI_PUB, eUI_InstanceType.EUI_MAIL,
                eUI_InstanceType.EUI_FITTING_ROOM, eUI_InstanceType.EUI_HERO_HOUSE, eUI_InstanceType.EUI_ADVENTURE_STAGE, eUI_InstanceType.EUI_PRODUCE,
                eUI_InstanceType.EUI_RAID, eUI_InstanceType.EUI_JEWEL, eUI_InstanceType.EUI_ACHIEVEMENT })
                Assert.True(ui.GetUI_Instance(screen) != null, screen + " did not open");
            // Each was closed again: the lobby is the screen, no other screen is shown.
            Assert.Equal(eUI_InstanceType.EUI_MAIN_LOBBY, ui.UI_CurInstanceType);
            Assert.True(ui.GetUI_Instance(eUI_InstanceType.EUI_MAIL).gameObject.activeSelf == false);
        }
    }
}
