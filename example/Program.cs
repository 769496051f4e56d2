// Starts the game as the engine would: builds scene 0, runs frames, and takes button clicks and
// keys as typed commands, one a line (see README), printing a short state after each.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

// Application.LoadLevel only sets a pending flag, so the registered builder is what makes scene 0
// again after a reload. The first build is called directly.
Engine.sceneBuilder = Host.BuildScene;
Host.BuildScene();
Engine.Step(Host.Frame);
PrintState();

string line;
// The loop ends at the end of input, or once Application.Quit has set Engine.quit.
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
        continue;
    GameManager gm = GameManager.instance;
    // Finds a public, parameterless GameManager instance method named by the first word, such as
    // OnPressed_Play, and gives null when none matches.
    MethodInfo click = typeof(GameManager).GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance, Type.EmptyTypes);
    // Two-word commands are tried first. One whose argument fails to parse, such as wait x, falls
    // through to the method lookup and usually prints the usage.
    if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key))
        Engine.Press(key);
    else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], out float seconds))
    {
        // wait steps its own frames, Math.Round(seconds / Frame) of them (wait 1 gives 30), so it
        // skips the single step below.
        Host.Wait(seconds);
        PrintState();
        continue;
    }
    else if (words.Length == 2 && words[0] == "shoot" && int.TryParse(words[1], out int rounds))
        Host.Shoot(rounds);
    else if (words.Length == 2 && words[0] == "hit" && int.TryParse(words[1], out int damage))
        gm.Player.GetComponent<vp_FPPlayerEventHandler>().health -= damage;
    else if (click == null || click.ReturnType != typeof(void))
    {
        // Unknown words, and methods that return a value, print the usage and step no frame.
        Console.WriteLine("commands: a GameManager button method (OnPressed_Play, On_Level1, ...), key Escape|K, wait S, shoot N, hit N");
        continue;
    }
    else if (words[0].StartsWith("On_Level") && !gm.levels[words[0][8] - '1'].GetComponent<Collider>().enabled)
    {
        // words[0][8] is the digit after On_Level, so On_Level3 checks levels[2]. A button whose
        // Collider is disabled counts as locked and is not clicked.
        Console.WriteLine("level " + words[0][8] + " is locked");
        continue;
    }
    else
        click.Invoke(gm, null);
    // Every other accepted command advances exactly one frame before the state is printed.
    Engine.Step(Host.Frame);
    // After a reload, one more frame starts the new scene.
    if (GameManager.instance != gm)
        Engine.Step(Host.Frame);
    PrintState();
}
if (Engine.quit)
    Console.WriteLine("quit");

static void PrintState()
{
    GameManager gm = GameManager.instance;
    vp_FPPlayerEventHandler player = gm.Player.GetComponent<vp_FPPlayerEventHandler>();
    GameObject ui = gm.m_ScreenImage.transform.parent.gameObject;
    Console.WriteLine("state " + GlobalSettingInfo.gameState
        + " | screen " + (gm.m_ScreenImage.mainTexture ? gm.m_ScreenImage.mainTexture.name : "none")
        + " | saved level " + PlayerPrefs.GetInt("SubmarineDefender", 1)
        + " | enemies " + Host.Enemies().Length
        + " | score " + ScoreManager.instance.currentPoints
        + " | health " + player.health
        + " | rounds " + player.Rounds(player.currentWeapon)
        + " | sound " + (GlobalSettingInfo.Mute ? "off" : "on"));
    // Lists by name each public GameObject field declared on GameManager, except Player, whose
    // object is itself active.
    Console.WriteLine("  panels: " + string.Join(", ", typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(f => f.FieldType == typeof(GameObject) && f.Name != "Player")
        .Select(f => (GameObject)f.GetValue(gm)).Where(g => g.activeSelf).Select(g => g.name)));
    Console.WriteLine("  levels: " + string.Join(", ", gm.levels.Select((b, i) => (i + 1) + " " + b.state)));
    // Labels with empty text are left out. The object name is prefixed unless the text already
    // begins with it, and line breaks print as spaces.
    foreach (UILabel label in ui.GetComponentsInChildren<UILabel>().Where(l => l.text != ""))
        Console.WriteLine("  " + (label.text.StartsWith(label.gameObject.name) ? "" : label.gameObject.name + ": ") + label.text.Replace("\n", " "));
    foreach (UISprite sprite in ui.GetComponentsInChildren<UISprite>().Where(s => s.spriteName != ""))
        Console.WriteLine("  " + sprite.gameObject.name + ": " + sprite.spriteName);
}
