// Stand-in for UFPS (the first-person player package): the player's event handler holds real
// state (health, paused, input allowed, rounds per weapon name, the current weapon), reached
// through the events the scripts call. The camera, input, crosshair and inventory are plain
// components that GameManager turns on and off; there is no first-person controller.
using System;
using System.Collections.Generic;
using UnityEngine;

public class vp_Value<V>
{
    public Func<V> Get;
    public Action<V> Set;
}

public class vp_Message<V>
{
    public Action<V> Send;
}

public class vp_Attempt<A, B>
{
    public Func<A, B, bool> Try;
}

public class vp_FPPlayerEventHandler : MonoBehaviour
{
    public float health = 100, damageFlash;
    public bool paused, allowInput;
    public string currentWeapon = "";
    public Dictionary<string, int> rounds = new Dictionary<string, int>();

    public vp_Value<float> Health;
    public vp_Value<bool> Pause, AllowGameplayInput;
    public vp_Value<int> CurrentWeaponAmmoCount;
    public vp_Message<float> HUDDamageFlash;
    /// <summary>
    /// Adds the rounds to the weapon of that name.
    /// </summary>
    public vp_Attempt<string, int> AddAmmo;

    public vp_FPPlayerEventHandler()
    {
        Health = new vp_Value<float> { Get = () => health, Set = v => health = v };
        Pause = new vp_Value<bool> { Get = () => paused, Set = v => paused = v };
        AllowGameplayInput = new vp_Value<bool> { Get = () => allowInput, Set = v => allowInput = v };
        CurrentWeaponAmmoCount = new vp_Value<int> { Get = () => Rounds(currentWeapon) };
        HUDDamageFlash = new vp_Message<float> { Send = v => damageFlash = v };
        AddAmmo = new vp_Attempt<string, int> { Try = (weapon, n) => { rounds[weapon] = Rounds(weapon) + n; return true; } };
    }

    public int Rounds(string weapon)
    {
        int n;
        return rounds.TryGetValue(weapon, out n) ? n : 0;
    }
}

public class vp_FPCamera : MonoBehaviour
{
}

public class vp_FPInput : MonoBehaviour
{
    public bool AllowGameplayInput;
}

public class vp_SimpleCrosshair : MonoBehaviour
{
}

public class vp_SimpleInventory : MonoBehaviour
{
}

public static class vp_TimeUtility
{
    /// <summary>
    /// The engine's time scale.
    /// </summary>
    public static float TimeScale
    {
        get { return Time.timeScale; }
        set { Time.timeScale = value; }
    }
}
