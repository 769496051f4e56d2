using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The engine's part of the game, which Unity and the scene file would do: scene 0 built in code,
/// frames at 30 a second, and what UFPS's gun and the enemies' fire do to the game.
/// </summary>
public static class Host
{
    public const float Frame = 1f / 30;

    /// <summary>
    /// Copied in the place of each enemy shot down.
    /// </summary>
    public static GameObject wreck;

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Frame); i++)
            Engine.Step(Frame);
    }

    static GameObject Make(string name, GameObject parent, bool active)
    {
        GameObject go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static UILabel Label(string name, GameObject parent)
    {
        return Make(name, parent, true).AddComponent<UILabel>();
    }

    /// <summary>
    /// Scene 0; Application.LoadLevel(0) builds it again.
    /// </summary>
    public static void BuildScene()
    {
        GameObject player = Make("Player", null, true);
        player.tag = "Player";
        vp_FPPlayerEventHandler events = player.AddComponent<vp_FPPlayerEventHandler>();
        events.currentWeapon = "4Gatlinggun";
        events.rounds[events.currentWeapon] = 1000;
        Make("Camera", null, true).AddComponent<Camera>().tag = "MainCamera";
        Make("ScoreManager", null, true).AddComponent<ScoreManager>();

        GameObject explosion = Make("Explosion", null, false);
        wreck = Make("Wreck", null, false);
        wreck.AddComponent<Collider>();
        wreck.AddComponent<FallDown>().explosion = explosion.transform;
        Make("Mesh", wreck, true).AddComponent<MeshRenderer>();

        GameManager gm = Make("GameManager", null, false).AddComponent<GameManager>();
        gm.Player = player;
        gm.m_Camera = player.AddComponent<vp_FPCamera>();
        gm.m_Inputer = player.AddComponent<vp_FPInput>();
        gm.healthbarBG = new Texture { name = "healthbarBG" };
        gm.healthbarHat = new Texture { name = "healthbarHat" };

        GameObject ui = Make("UI", null, true);
        gm.m_radar = ui.AddComponent<RadarSystem>();
        gm.tc = ui.AddComponent<TouchController>();
        gm.m_ScreenImage = Make("ScreenImage", ui, true).AddComponent<UITexture>();
        gm.m_MainMenuPanel = Make("MainMenu", ui, false);
        gm.m_ShopPanel = Make("Shop", ui, false);
        gm.m_ShopRect = Make("ShopRect", ui, false);
        gm.m_OnGamePanel = Make("InGame", ui, false);
        gm.m_ConfirmQuitPanel = Make("ConfirmQuit", ui, false);
        gm.m_PausePanel = Make("Pause", ui, false);
        gm.m_LogoMark = Make("Logo", ui, false);
        gm.m_CompleteWavePanel = Make("WaveComplete", ui, false);
        gm.m_FailedPanel = Make("Failed", ui, false);
        gm.m_NextPanel = Make("Next", ui, false);
        gm.m_NextPanel2 = Make("Next2", ui, false);
        gm.m_ReplayPanel = Make("Replay", ui, false);
        gm.m_StoryPanel = Make("LevelSelect", ui, false);
        gm.m_Typist = Make("Briefing", ui, false);
        gm.m_Typist.AddComponent<UILabel>();
        gm.TipLabel = Make("Tip", ui, false);
        gm.TipLabel.AddComponent<UILabel>();

        gm.m_SoundButton = Make("Sound", gm.m_MainMenuPanel, true).AddComponent<UIButton>();
        gm.m_SoundButton2 = Make("Sound2", gm.m_PausePanel, true).AddComponent<UIButton>();
        gm.levels = new UIButton[5];
        for (int i = 0; i < 5; i++)
        {
            gm.levels[i] = Make("Level" + (i + 1), gm.m_StoryPanel, true).AddComponent<UIButton>();
            gm.levels[i].gameObject.AddComponent<Collider>();
        }
        gm.briefTitle = Make("Title", gm.m_Typist, true).AddComponent<UISprite>();
        gm.briefTitle2 = Make("Title2", gm.m_NextPanel2, true).AddComponent<UISprite>();
        gm.briefLabel2 = Label("Briefing2", gm.m_NextPanel2);
        gm.m_LabelAmmo = Label("Ammo", gm.m_OnGamePanel);
        gm.healthLabel = Label("Health", gm.m_OnGamePanel);
        // The first of each stat label shows on the next panel, the second on the replay panel.
        GameObject[] statPanels = { gm.m_NextPanel, gm.m_ReplayPanel };
        gm.scoreLabels = Array.ConvertAll(statPanels, p => Label("Score", p));
        gm.killLabels = Array.ConvertAll(statPanels, p => Label("Kills", p));
        gm.ammoLabels = Array.ConvertAll(statPanels, p => Label("Ammo", p));
        gm.timeLabels = Array.ConvertAll(statPanels, p => Label("Time", p));
        gm.levelLabels = Array.ConvertAll(statPanels, p => Label("Level", p));

        // As many aircraft as the briefings announce, flying in from 60 to over 300 units away.
        int[] counts = { 1, 2, 4, 6, 10 };
        gm.Wave = new GameObject[5];
        for (int w = 0; w < 5; w++)
        {
            gm.Wave[w] = Make("Wave" + (w + 1), null, false);
            for (int i = 0; i < counts[w]; i++)
            {
                GameObject enemy = Make("Enemy", gm.Wave[w], true);
                enemy.transform.position = new Vector3(i * 12 - 50, 30, 50 + i * 30);
                enemy.transform.rotation = Quaternion.LookRotation(-enemy.transform.position);
                enemy.AddComponent<hoMove>().speed = 10;
                enemy.AddComponent<HealthOfEnemy>().HPOfEnemy = 20;
                enemy.AddComponent<SpeedCommander>();
                enemy.AddComponent<SpinRotors>().forwardPropellers = new Transform[] { Make("Propeller", enemy, true).transform };
            }
        }
        gm.gameObject.SetActive(true);
    }

    /// <summary>
    /// The gun fires n rounds, no more than it holds, at the first enemy alive in the active
    /// waves; at 0 HP the enemy is destroyed and a wreck falls in its place.
    /// </summary>
    public static void Shoot(int n)
    {
        vp_FPPlayerEventHandler player = GameManager.instance.Player.GetComponent<vp_FPPlayerEventHandler>();
        n = Math.Min(n, player.Rounds(player.currentWeapon));
        player.rounds[player.currentWeapon] -= n;
        foreach (HealthOfEnemy enemy in Enemies())
        {
            enemy.HPOfEnemy -= n;
            if (enemy.HPOfEnemy <= 0)
            {
                UnityEngine.Object.Destroy(enemy.gameObject);
                UnityEngine.Object.Instantiate(wreck, enemy.transform.position, enemy.transform.rotation);
            }
            return;
        }
    }

    /// <summary>
    /// The enemies alive in the active waves.
    /// </summary>
    public static HealthOfEnemy[] Enemies()
    {
        return GameManager.instance.Wave.SelectMany(w => w.GetComponentsInChildren<HealthOfEnemy>()).Where(e => e.HPOfEnemy > 0).ToArray();
    }
}
