using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and GlobalSettingInfo are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of GameManager, through scene 0 as the example host builds and runs it.
/// </summary>
public class GameTests
{
    GameManager gm;
    vp_FPPlayerEventHandler player;

    /// <summary>
    /// A cold start of the game: the statics a fresh run has, scene 0 loaded and started.
    /// </summary>
    public GameTests()
    {
        GlobalSettingInfo.IsPlaying = false;
        GlobalSettingInfo.Mute = false;
        GlobalSettingInfo.Level = 1;
        Engine.sceneBuilder = Host.BuildScene;
        Application.LoadLevel(0);
        Engine.Step(Host.Frame);
        Engine.Step(Host.Frame);
        gm = GameManager.instance;
        player = gm.Player.GetComponent<vp_FPPlayerEventHandler>();
    }

    [Fact]
    public void ColdStartShowsTheMainMenu()
    {
        Assert.True(gm.m_MainMenuPanel.activeSelf);
        Assert.True(gm.m_LogoMark.activeSelf);
        Assert.Equal("mainmenuscreen", gm.m_ScreenImage.mainTexture.name);
        Assert.Equal(GlobalSettingInfo.GameState.mainmenu, GlobalSettingInfo.gameState);
        Assert.True(player.paused);
        Assert.False(gm.m_Inputer.AllowGameplayInput);
    }

    [Fact]
    public void SavedLevelSurvivesARestart()
    {
        GlobalSettingInfo.Level = 4;
        Assert.Contains("SubmarineDefender=4", File.ReadAllText(PlayerPrefs.file));

        // What a new run finds in the file is what it reads.
        File.WriteAllText(PlayerPrefs.file, "SubmarineDefender=2");
        Assert.Equal(2, GlobalSettingInfo.Level);
    }
}
