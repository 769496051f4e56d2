using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in and GlobalSettingInfo are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of GameManager, through scene 0 as the example host builds and runs it.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Both references are taken again after each load, because the load kills the objects they
    /// point to.
    /// </summary>
    GameManager gm;
    vp_FPPlayerEventHandler player;

    /// <summary>
    /// A cold start of the game: the statics a fresh run has, scene 0 loaded and started.
    /// </summary>
    public GameTests()
    {
        // These statics outlive scene loads and earlier tests, so each test sets them back to a
        // fresh run's values.
        GlobalSettingInfo.IsPlaying = false;
        GlobalSettingInfo.Mute = false;
        GlobalSettingInfo.Level = 1;
        Engine.sceneBuilder = Host.BuildScene;
        Application.LoadLevel(0);
        // Reload's frame carries out the load and builds the scene; the next frame is the first in
        // which the new scripts get Start, because Start is sent at the head of a step.
        Reload();
        Frame();
    }

    /// <summary>
    /// The frame in which the scene reloads.
    /// </summary>
    void Reload()
    {
        Frame();
        // Read after the loading frame, because the builder runs at the end of that step and
        // replaces the previous manager.
        gm = GameManager.instance;
        player = gm.Player.GetComponent<vp_FPPlayerEventHandler>();
    }

    static void Frame()
    {
        Engine.Step(Host.Frame);
    }

    static void Press(KeyCode key)
    {
        // A pressed key is only down during the next step, so the key is pressed and that frame is
        // stepped at once; the key is released again at the end of the frame.
        Engine.Press(key);
        Frame();
    }

    void Play(int level)
    {
        // The handler for the level is found by name at run time, which lets one helper cover
        // levels 1 to 5.
        Engine.Send(gm, "On_Level" + level);
        // On_Start leads to a scene reload, so Reload runs the loading frame and Frame gives the
        // new scripts their Start.
        gm.On_Start();
        Reload();
        Frame();
    }

    int Gatling { get { return player.Rounds("4Gatlinggun"); } }

    /// <summary>
    /// The ammo, score, kills, time and level labels of the next panel (0) or the replay panel (1).
    /// </summary>
    string[] Stats(int copy)
    {
        // Each label array holds two copies: index 0 sits on the next panel and index 1 on the
        // replay panel.
        return new[] { gm.ammoLabels, gm.scoreLabels, gm.killLabels, gm.timeLabels, gm.levelLabels }.Select(l => l[copy].text).ToArray();
    }

    internal static string Output(Action action)
    {
        // What the action prints is captured by swapping Console.Out for a StringWriter and
        // setting the old writer back afterwards.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void ColdStartShowsTheMainMenu()
    {
        Assert.True(gm.m_MainMenuPanel.activeSelf);
        Assert.True(gm.m_LogoMark.activeSelf);
        // The main menu shows its panel and logo and the mainmenuscreen texture; the player is
        // paused and gameplay input is off.
        Assert.Equal("mainmenuscreen", gm.m_ScreenImage.mainTexture.name);
        Assert.Equal(GlobalSettingInfo.GameState.mainmenu, GlobalSettingInfo.gameState);
        Assert.True(player.paused);
        Assert.False(gm.m_Inputer.AllowGameplayInput);
    }

    [Fact]
    public void PlayOpensTheShopWithFullHealthAndMoreRounds()
    {
        // Play is expected to bring health back to 100 from 40 and to leave 2000 Gatling rounds.
        player.health = 40;
        gm.OnPressed_Play();
        Assert.False(gm.m_MainMenuPanel.activeSelf);
        Assert.True(gm.m_ShopPanel.activeSelf && gm.m_ShopRect.activeSelf);
        Assert.Equal("shopscreen", gm.m_ScreenImage.mainTexture.name);
        Assert.Equal(100, player.health);
        Assert.Equal(2000, Gatling);
    }

    [Fact]
    public void LevelSelectLocksTheLevelsAboveTheSavedOne()
    {
        // A saved level of 3 leaves buttons 1 to 3 enabled and clickable, while 4 and 5 are
        // disabled and have their colliders off; with 6, after a reload, all five are open.
        GlobalSettingInfo.Level = 3;
        gm.On_PlayToStory();
        Assert.True(gm.m_StoryPanel.activeSelf);
        Assert.Equal(new[] { false, false, false, true, true }, gm.levels.Select(b => b.state == UIButtonColor.State.Disabled));
        Assert.Equal(new[] { true, true, true, false, false }, gm.levels.Select(b => b.GetComponent<Collider>().enabled));

        GlobalSettingInfo.Level = 6;
        Application.LoadLevel(0);
        Reload();
        gm.On_PlayToStory();
        Assert.All(gm.levels, b => Assert.True(b.state == UIButtonColor.State.Normal && b.GetComponent<Collider>().enabled));
    }

    [Fact]
    public void EachLevelOpensItsBriefing()
    {
        // Each level's briefing is expected to contain its own phrase and show the title sprite
        // named after the level, and the level is stored as UserSelected.
        string[] briefed = { "an enemy fighter", "another 2", "another four", "up to 6", "10 enemy aircraft" };
        for (int level = 1; level <= 5; level++)
        {
            Engine.Send(gm, "On_Level" + level);
            Assert.True(gm.m_ShopPanel.activeSelf && gm.m_Typist.activeSelf);
            Assert.Contains(briefed[level - 1], gm.m_Typist.GetComponent<UILabel>().text);
            Assert.Equal("Level" + level, gm.briefTitle.spriteName);
            Assert.Equal(level, GlobalSettingInfo.UserSelected);
        }
    }

    [Fact]
    public void StartMissionReloadsIntoTheChosenWave()
    {
        GameManager menu = gm;
        Play(2);
        // The manager after Play is a new object, which shows that the scene really reloaded; Wave
        // is indexed from 0, so level 2 is Wave[1].
        Assert.NotSame(menu, gm);
        Assert.True(gm.Wave[1].activeSelf);
        Assert.False(gm.Wave[0].activeSelf);
        Assert.False(gm.m_OnGamePanel.activeSelf);
        Host.Wait(0.1f);
        Assert.True(gm.m_OnGamePanel.activeSelf);
        Assert.True(gm.m_Inputer.AllowGameplayInput);

        gm.OnPressed_GameStart();
        // After the game starts, each enemy in the wave is expected to carry exactly one health
        // bar among its active descendants.
        Assert.All(gm.Wave[1].GetComponentsInChildren<hoMove>(), e => Assert.Single(e.GetComponentsInChildren(typeof(enemyHealthBar))));
        Host.Wait(11.5f);
        // The tip label shows between 11.5 s and 12.1 s and is gone again by 12.1 s.
        Assert.True(gm.TipLabel.activeSelf);
        Host.Wait(0.6f);
        Assert.False(gm.TipLabel.activeSelf);
    }

    [Fact]
    public void ClearingAWaveScoresHealthAndSavesTheNextLevel()
    {
        Play(1);
        player.health = 70;
        Host.Wait(2);
        Host.Shoot(20);
        Host.Wait(1.5f);
        // With health at 70 when the wave is cleared, the score is expected to be 70.
        Assert.Equal(70, ScoreManager.instance.currentPoints);
        Assert.True(gm.m_CompleteWavePanel.activeSelf);
        Host.Wait(3.6f);
        Assert.False(gm.m_CompleteWavePanel.activeSelf);
        Assert.True(gm.m_NextPanel.activeSelf && gm.m_LogoMark.activeSelf);
        Assert.False(gm.m_OnGamePanel.activeSelf);
        Assert.Equal(new[] { "Ammo: 980", "Score: 70", "Kills: 1", "Time: 2 s", "Level 1" }, Stats(0));
        // The saved level moves from 1 to 2 after clearing level 1; replaying level 1 with 4 saved
        // leaves 4, so the saved level is never lowered.
        Assert.Equal(2, GlobalSettingInfo.Level);

        GlobalSettingInfo.Level = 4;
        Play(1);
        Host.Shoot(20);
        Host.Wait(5.2f);
        Assert.True(gm.m_NextPanel.activeSelf);
        Assert.Equal(4, GlobalSettingInfo.Level);
    }

    [Fact]
    public void NextWaveBriefsThenStartsIt()
    {
        Play(1);
        Host.Shoot(20);
        Host.Wait(5.2f);
        // Past the cleared wave, On_Next replaces the next panel with the second briefing panel
        // for level 2.
        gm.On_Next();
        Assert.False(gm.m_NextPanel.activeSelf);
        Assert.True(gm.m_NextPanel2.activeSelf);
        Assert.Contains("another 2", gm.briefLabel2.text);
        Assert.Equal("Level2", gm.briefTitle2.spriteName);

        player.health = 30;
        gm.OnPressed_Next();
        Host.Wait(0.4f);
        Assert.Equal(100, player.health);
        // Starting the next wave is expected to restore health from 30 to 100 and leave 1980
        // Gatling rounds, with the two enemies of wave 2 in play.
        Assert.Equal(1980, Gatling);
        Assert.True(gm.Wave[1].activeSelf && gm.m_OnGamePanel.activeSelf);
        Assert.False(gm.m_NextPanel2.activeSelf);
        Assert.Equal(2, Host.Enemies().Length);
    }

    [Fact]
    public void NextPastTheLastWaveStaysOnTheNextPanel()
    {
        Play(5);
        for (int i = 0; i < 10; i++)
            Host.Shoot(20);
        // Level 5 is the last of five, so after its ten enemies are down On_Next keeps the next
        // panel and opens no briefing.
        Host.Wait(5.2f);
        gm.On_Next();
        Assert.True(gm.m_NextPanel.activeSelf);
        Assert.False(gm.m_NextPanel2.activeSelf);
    }

    [Fact]
    public void NoHealthFailsTheWave()
    {
        Play(2);
        ScoreManager.instance.currentPoints = 50;
        Host.Shoot(20);
        Host.Wait(2);
        player.health = 0;
        Host.Wait(1.5f);
        Assert.True(gm.m_FailedPanel.activeSelf);
        Host.Wait(3.6f);
        Assert.False(gm.m_FailedPanel.activeSelf || gm.m_OnGamePanel.activeSelf);
        Assert.True(gm.m_ReplayPanel.activeSelf);
        // The replay copy of the stats shows the score of 50 from before the failure, while the
        // score itself is reset to 0.
        Assert.Equal(new[] { "Ammo: 980", "Score: 50", "Kills: 1", "Time: 2 s", "Level 2" }, Stats(1));
        Assert.True(player.paused);
        Assert.Equal(0, ScoreManager.instance.currentPoints);
    }

    [Fact]
    public void NoRoundsFailOnlyOnceMoreThan500WereSeen()
    {
        gm.On_Start();
        Reload();
        // 300 rounds seen and then 0 must not fail the wave; 501 for one frame and then 0 must, so
        // failure needs more than 500 rounds seen.
        player.rounds["4Gatlinggun"] = 300;
        Host.Wait(0.5f);
        player.rounds["4Gatlinggun"] = 0;
        Host.Wait(5.2f);
        Assert.False(gm.m_ReplayPanel.activeSelf);

        player.rounds["4Gatlinggun"] = 501;
        Frame();
        player.rounds["4Gatlinggun"] = 0;
        Host.Wait(5.2f);
        Assert.True(gm.m_ReplayPanel.activeSelf);
    }

    [Fact]
    public void ReplayReloadsIntoTheSameWave()
    {
        Play(3);
        player.health = 0;
        Host.Wait(5.2f);
        gm.On_Replay();
        Reload();
        Host.Wait(0.2f);
        // Replay reloads level 3, so Wave[2] is active with its four enemies, the player is no
        // longer paused and health is back to 100.
        Assert.True(gm.Wave[2].activeSelf && gm.m_OnGamePanel.activeSelf);
        Assert.Equal(4, Host.Enemies().Length);
        Assert.False(player.paused);
        Assert.Equal(100, player.health);
    }

    [Fact]
    public void PauseFreezesInputAndResumeGivesItBack()
    {
        Play(1);
        // Input is still off for the first 0.1 s: Escape does not pause.
        Press(KeyCode.Escape);
        Assert.False(gm.m_PausePanel.activeSelf);
        Host.Wait(0.1f);

        // K pauses as well as Escape; Escape then resumes, and the pause panel and gameplay input
        // swap back within 0.1 s.
        Press(KeyCode.K);
        Assert.Equal(GlobalSettingInfo.GameState.pause, GlobalSettingInfo.gameState);
        Assert.True(gm.m_PausePanel.activeSelf && player.paused);
        Assert.False(gm.m_OnGamePanel.activeSelf || gm.m_Inputer.AllowGameplayInput);
        Press(KeyCode.Escape);
        Host.Wait(0.1f);
        Assert.False(gm.m_PausePanel.activeSelf || player.paused);
        Assert.True(gm.m_OnGamePanel.activeSelf && gm.m_Inputer.AllowGameplayInput);

        Press(KeyCode.Escape);
        Assert.True(gm.m_PausePanel.activeSelf);
        gm.On_Resume();
        Host.Wait(0.2f);
        Assert.True(gm.m_Inputer.AllowGameplayInput);
        Assert.False(gm.m_PausePanel.activeSelf);
    }

    [Fact]
    public void EscapeStepsBackAScreen()
    {
        // From the main menu, Escape asks to quit, and a second Escape returns to the menu; from
        // the level select or a briefing it steps back one screen.
        Press(KeyCode.Escape);
        Assert.True(gm.m_ConfirmQuitPanel.activeSelf);
        Assert.False(gm.m_MainMenuPanel.activeSelf);
        Press(KeyCode.Escape);
        Assert.True(gm.m_MainMenuPanel.activeSelf);
        Assert.False(gm.m_ConfirmQuitPanel.activeSelf);

        gm.On_PlayToStory();
        Press(KeyCode.Escape);
        Assert.True(gm.m_MainMenuPanel.activeSelf);
        Assert.False(gm.m_StoryPanel.activeSelf);

        gm.On_PlayToStory();
        gm.On_Level1();
        Press(KeyCode.Escape);
        Assert.True(gm.m_StoryPanel.activeSelf);
        Assert.False(gm.m_Typist.activeSelf || gm.m_ShopPanel.activeSelf);

        Play(1);
        Press(KeyCode.K);
        // Leaving from pause goes back to the main menu, hides the pause and game panels, and
        // clears IsPlaying.
        gm.OnPressed_BackToMainMenuFromShop();
        Assert.False(gm.m_PausePanel.activeSelf || gm.m_OnGamePanel.activeSelf || GlobalSettingInfo.IsPlaying);
        Assert.True(gm.m_MainMenuPanel.activeSelf);
        Assert.Equal("mainmenuscreen", gm.m_ScreenImage.mainTexture.name);
    }

    [Fact]
    public void SoundButtonMutesAndUnmutes()
    {
        gm.OnPressed_Sound();
        // Mute, the listener volume and both sound buttons are checked after a frame has passed:
        // pressed state and volume 0 when muted, normal and volume 1 when not.
        Frame();
        Assert.True(GlobalSettingInfo.Mute);
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal(UIButtonColor.State.Pressed, gm.m_SoundButton.state);
        Assert.Equal(UIButtonColor.State.Pressed, gm.m_SoundButton2.state);

        gm.OnPressed_Sound();
        Frame();
        Assert.False(GlobalSettingInfo.Mute);
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal(UIButtonColor.State.Normal, gm.m_SoundButton.state);
        Assert.Equal(UIButtonColor.State.Normal, gm.m_SoundButton2.state);
    }

    [Fact]
    public void QuitAsksFirst()
    {
        Engine.quit = false;
        gm.OnPressed_Quit();
        Assert.True(gm.m_ConfirmQuitPanel.activeSelf);
        gm.OnPressed_ConfirmNo();
        Assert.True(gm.m_MainMenuPanel.activeSelf);
        Assert.False(gm.m_ConfirmQuitPanel.activeSelf || Engine.quit);
        gm.OnPressed_ConfirmYes();
        // Only ConfirmYes sets the quit flag; ConfirmNo goes back to the main menu.
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MoreRateAndPrivacyOpenTheirAddresses()
    {
        gm.urlRate = "https://store.example/rate";
        string opened = Output(() => { gm.OnPressed_More(); gm.OnPressed_Rate(); gm.PrivacyPolicy(); });
        // Each handler prints one line naming the address it opens; the rate address is whatever
        // urlRate holds.
        Assert.Equal(new[] { "open https://store.example/artist/sample-studio", "open https://store.example/rate", "open http://www.sample-studio.example/privacy-policy.php" },
            opened.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
    }

    [Fact]
    public void SensorChoiceSurvivesAReload()
    {
        gm.On_SelectTilt();
        gm.On_Start();
        Reload();
        // The sensor choice is held in GlobalSettingInfo, so it outlives the reload.
        Assert.Equal(GlobalSettingInfo.SensorType.Tilt, GlobalSettingInfo.Sensor);
        gm.On_SelectSwipe();
        Assert.Equal(GlobalSettingInfo.SensorType.Swipe, GlobalSettingInfo.Sensor);
    }

    [Fact]
    public void SupplyHealthAndGameStartInPlace()
    {
        gm.SupplyAmmo();
        Assert.Equal(999, player.Rounds("3Machinegun"));
        // SupplyAmmo is expected to leave 999 machine-gun rounds and 1999 Gatling rounds.
        Assert.Equal(1999, Gatling);
        player.health = 10;
        gm.replenishHealth();
        Assert.Equal(100, player.health);

        gm.On_Level2();
        // Without a reload, GameStart is expected to open the chosen level's wave in place, with
        // two enemies and the player unpaused.
        gm.OnPressed_GameStart();
        Host.Wait(0.5f);
        Assert.True(gm.Wave[1].activeSelf && gm.m_OnGamePanel.activeSelf);
        Assert.False(player.paused);
        Assert.Equal(2, Host.Enemies().Length);
    }

    [Fact]
    public void SavedLevelSurvivesARestart()
    {
        GlobalSettingInfo.Level = 4;
        // Setting the level writes a key=value line to the PlayerPrefs file, and reading it back
        // gives what the file now holds.
        Assert.Contains("SubmarineDefender=4", File.ReadAllText(PlayerPrefs.file));

        // What a new run finds in the file is what it reads.
        File.WriteAllText(PlayerPrefs.file, "SubmarineDefender=2");
        Assert.Equal(2, GlobalSettingInfo.Level);
    }

    [Fact]
    public void HealthBarFollowsTheEnemysHP()
    {
        Play(1);
        Frame();
        // GUI.draws is cleared before each frame's OnGUI, so it holds only this frame's draws: the
        // background first, then the bar, 60 wide at full health and 45 after five shots.
        Assert.Equal(new[] { gm.healthbarBG, gm.healthbarHat }, GUI.draws.Select(d => d.Value));
        Assert.Equal(60, GUI.draws[1].Key.width);
        Host.Shoot(5);
        Frame();
        Assert.Equal(60, GUI.draws[0].Key.width);
        Assert.Equal(45, GUI.draws[1].Key.width);

        Camera.main.transform.rotation = Quaternion.LookRotation(-Vector3.forward);
        Frame();
        // With the camera turned away from the enemy, no health bar is drawn.
        Assert.Empty(GUI.draws);
    }
}
