/*
 * Starts the main scene as the game's start does and checks where it settles: main state, main
 * dialog and tutorial open, play dialog hidden, zero gold.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainSceneReachesMainStateWithMainDialogOpen()
    {
        TestWorld.StartMain();

        Assert.Equal(GameSystemMgr.eSTATE.main, XcSingleton<GameSystemMgr>.Instance.getState);
        GameBaseSystem system = MonoSingletonBase<GameBaseSystem>.Instance;
        Assert.True(system.mainDlg.isOpenDlg);
        Assert.False(system.playDlg.gameObject.activeSelf);
        Assert.True(system.mainDlg.tutorialDlg.isOpenDlg);
        Assert.Equal("0", system.mainDlg.textGold.text);
    }
}
