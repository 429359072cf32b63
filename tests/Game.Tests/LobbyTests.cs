/*
 * Tests the lobby on top of HostRun, which lays a fresh world, device and servers before each test
 * and tears them down after it. The first and third tests call Program.Drive to reach the lobby
 * before acting on it. The walker test builds its own grid and needs no drive. Checks read
 * UI_Manager and the lobby's components after the game's frames have run.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Servers;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The lobby: its world's buildings, each opening its screen through the game's own handler and closing again.</summary>
    public class LobbyTests : HostRun
    {
        [Fact]
        public void LobbyTour_BuildsTheWorld_AndEachBuildingOpensItsScreen()
        {
            Assert.True(Program.Drive());
            Assert.True(Program.RunTour("lobby"));

            UIMainLobbyWorld world = UIMainLobbyWorld.getInstance();
            MenuBuildingSlot[] slots = world.m_objBuildingName.GetComponentsInChildren<MenuBuildingSlot>(true);
            // Passing true to GetComponentsInChildren also counts inactive children, so hidden
            // slots still count toward eleven.
            Assert.Equal(11, slots.Length);
            Assert.Equal(11, world.m_TransBuilding.GetComponentsInChildren<Transform>(true).Count(t => t.name.StartsWith("UI_")));
            UI_Manager ui = UI_Manager.Instance;
            // Ten screen types are checked against eleven buildings; a non-null instance shows the
            // tour opened that screen.
            foreach (eUI_InstanceType screen in new[] { eUI_InstanceType.EUI_GUILD_MAIN, eUI_InstanceType.EUI_PUB, eUI_InstanceType.EUI_MAIL,
                eUI_InstanceType.EUI_FITTING_ROOM, eUI_InstanceType.EUI_HERO_HOUSE, eUI_InstanceType.EUI_ADVENTURE_STAGE, eUI_InstanceType.EUI_PRODUCE,
                eUI_InstanceType.EUI_RAID, eUI_InstanceType.EUI_JEWEL, eUI_InstanceType.EUI_ACHIEVEMENT })
                Assert.True(ui.GetUI_Instance(screen) != null, screen + " did not open");
            // Each was closed again: the lobby is the screen, no other screen is shown.
            Assert.Equal(eUI_InstanceType.EUI_MAIN_LOBBY, ui.UI_CurInstanceType);
            // Mail stands for the closed screens: its instance still exists but its object is
            // inactive.
            Assert.True(ui.GetUI_Instance(eUI_InstanceType.EUI_MAIL).gameObject.activeSelf == false);
        }

        [Fact]
        public async Task LobbyWalker_OnAGridOfOnePoint_StaysOnIt()
        {
            Grid grid = new GameObject("Grid").AddComponent<Grid>();
            GameObject point = new GameObject("WALK#1");
            point.transform.parent = grid.transform;
            point.transform.position = new Vector3(2, 1, 0);
            UICharacterMove walkers = new GameObject("CharMove").AddComponent<UICharacterMove>();
            walkers.m_cGrid = grid;
            walkers.SetTarget();

            // A walker's next target differs from where it stands, unless no other point exists.
            Task<Vector3> target = Task.Run(() => walkers.GetTarget(new Vector3(2, 1, 0)));
            // GetTarget runs on a worker thread with a 5 s bound, so a pick that never ends fails
            // the test instead of blocking the run.
            await Task.WhenAny(target, Task.Delay(5000));
            Assert.True(target.IsCompleted, "the target pick never ended");
            // With a single point, the only possible target is that point, (2, 1, 0).
            Assert.Equal(new Vector3(2, 1, 0), await target);
        }

        [Fact]
        public void MonthPackage_WithNoPeriodProductOnSale_ClosesWithoutThrowing()
        {
            Assert.True(Program.Drive());
            UIMainLobby lobby = UI_Manager.Instance.GetUI_Script<UIMainLobby>(eUI_InstanceType.EUI_MAIN_LOBBY);
            // Cleared first, so only an exception raised during this open and its frames counts.
            EngineLoop.LastException = null;
            lobby.OpenMonthPackageUI();
            // Five frames give the open and its close time to run before the checks.
            EngineLoop.RunFrames(5);
            Assert.Null(EngineLoop.LastException);
            Assert.False(lobby.m_cAttendanceUI.gameObject.activeSelf);
        }
    }
}
