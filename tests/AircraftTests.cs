using System;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// The aircraft and effect scripts, on objects made the way the game's prefabs carry them, in an
/// empty scene stepped by the engine stand-in's frames.
/// </summary>
public class AircraftTests
{
    public AircraftTests()
    {
        // The step carries out the pending load: it kills every object an earlier test left
        // behind, clears the queued invokes, routines and destroys, and then runs this empty
        // builder.
        Engine.sceneBuilder = () => { };
        Application.LoadLevel(0);
        Engine.Step(Host.Frame);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent.transform;
        return go;
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        // The check allows a distance of up to 0.01 between the vectors, to absorb float error
        // from the rotations and steps.
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " != " + actual);
    }

    /// <summary>
    /// A wreck as the host's prefab: a collider, a mesh child, and an explosion to copy.
    /// </summary>
    static FallDown Wreck(FallDown.TypeOfPlane type)
    {
        GameObject go = Make("Wreck");
        go.AddComponent<Collider>();
        Make("Mesh", go).AddComponent<MeshRenderer>();
        FallDown wreck = go.AddComponent<FallDown>();
        wreck.m_TypeOfPlane = type;
        // The explosion template is tagged and made inactive, so FindWithTag("Respawn") stays null
        // until a copy exists; Instantiate always activates the copy, which makes the tag visible.
        wreck.explosion = Make("Explosion").transform;
        wreck.explosion.tag = "Respawn";
        wreck.explosion.gameObject.SetActive(false);
        return wreck;
    }

    static void Collide(FallDown wreck, string tag)
    {
        GameObject other = Make("Other");
        other.tag = tag;
        // The wreck's scripts get OnCollisionEnter as a message carrying a Collision whose
        // collider sits on an object with the given tag.
        wreck.SendMessage("OnCollisionEnter", new Collision { collider = other.AddComponent<Collider>() });
    }

    [Fact]
    public void SpeedCommanderSpeedsUpNearThePlayer()
    {
        Make("Player").tag = "Player";
        GameObject enemy = Make("Enemy");
        // The enemy starts 90 units from the player; its speed is expected to rise from 10 to 16
        // within 0.2 s, and to return to 10 once it has passed z 100.
        enemy.transform.position = new Vector3(0, 0, 90);
        hoMove mover = enemy.AddComponent<hoMove>();
        mover.speed = 10;
        enemy.AddComponent<SpeedCommander>();
        Host.Wait(0.2f);
        Assert.Equal(16, mover.speed, 3);
        Host.Wait(1);
        Assert.True(enemy.transform.position.z > 100);
        Assert.Equal(10, mover.speed);
    }

    [Fact]
    public void SpinRotorsTurnsPropellersAboutTheAxis()
    {
        GameObject propeller = Make("Propeller");
        SpinRotors rotors = Make("Plane").AddComponent<SpinRotors>();
        rotors.forwardPropellers = new[] { propeller.transform };
        rotors.rotorAxis = SpinRotors.RotorAxis.Upward;
        // At 15 revolutions per minute, one second is a quarter turn (90 degrees), so a forward
        // axis starting on +z ends on +x; with the axis set to None the second wait must not turn
        // the propeller further.
        rotors.propellerRPM = 15;
        Host.Wait(1);
        Near(Vector3.right, propeller.transform.forward);
        rotors.rotorAxis = SpinRotors.RotorAxis.None;
        Host.Wait(1);
        Near(Vector3.right, propeller.transform.forward);
    }

    [Fact]
    public void WreckDetonatesAfterSevenSeconds()
    {
        FallDown wreck = Wreck(FallDown.TypeOfPlane.Chopper);
        // The 7 s timer is checked on both sides: at 6.9 s the wreck is still there with no
        // explosion, and at 7.1 s the wreck is gone and an explosion copy is active; that copy is
        // gone 1 s later.
        Host.Wait(6.9f);
        Assert.True(wreck.gameObject);
        Assert.Null(GameObject.FindWithTag("Respawn"));
        Host.Wait(0.2f);
        Assert.False(wreck.gameObject);
        GameObject explosion = GameObject.FindWithTag("Respawn");
        Assert.NotNull(explosion);
        Host.Wait(1);
        Assert.False(explosion);
    }

    [Fact]
    public void WreckOnWaterOrPlayerDetonatesAtOnce()
    {
        FallDown fighter = Wreck(FallDown.TypeOfPlane.Flighter);
        fighter.waterParticle = Make("Splash").transform;
        fighter.waterParticle.tag = "Finish";
        fighter.waterParticle.gameObject.SetActive(false);
        fighter.brokenParticleEffect = Make("Smoke", fighter.gameObject);
        ParticleEmitter emitter = Make("Emitter", fighter.brokenParticleEffect).AddComponent<ParticleEmitter>();
        // This frame sends Start to the new scripts before the collision arrives, because Start is
        // only sent at the head of a step.
        Engine.Step(Host.Frame);
        Collide(fighter, "Water");
        Assert.NotNull(GameObject.FindWithTag("Respawn"));
        Assert.NotNull(GameObject.FindWithTag("Finish"));
        Assert.False(fighter.GetComponent<Collider>().enabled);
        Assert.False(fighter.gameObject.GetComponentsInChildren<MeshRenderer>()[0].enabled);
        Assert.False(emitter.emit);
        // Hitting water stops the emitter and detaches it, so it is expected to outlive the wreck,
        // which is gone one frame later.
        Assert.Null(emitter.transform.parent);
        Engine.Step(Host.Frame);
        Assert.False(fighter.gameObject);
        Assert.True(emitter.gameObject);

        FallDown chopper = Wreck(FallDown.TypeOfPlane.Chopper);
        // The sound lasts 3 s, and the chopper hit by the player is expected to live exactly that
        // long: still present at 2.9 s, gone at 3.1 s.
        chopper.m_ExplosionSoundFx = new AudioClip { length = 3 };
        Engine.Step(Host.Frame);
        Collide(chopper, "Player");
        Assert.False(chopper.gameObject.GetComponentsInChildren<MeshRenderer>()[0].enabled);
        Assert.True(chopper.GetComponent<AudioSource>().isPlaying);
        Host.Wait(2.9f);
        Assert.True(chopper.gameObject);
        Host.Wait(0.2f);
        Assert.False(chopper.gameObject);

        FallDown late = Wreck(FallDown.TypeOfPlane.Chopper);
        late.m_ExplosionSoundFx = new AudioClip { length = 3 };
        Host.Wait(6.5f);
        Collide(late, "Water");
        // The explosion from the collision at 6.5 s is retagged, so a second explosion would show
        // up under the tag; at 7.1 s there is none and the wreck still waits for its 3 s sound, so
        // the 7 s timer must not fire after a collision.
        GameObject.FindWithTag("Respawn").tag = "Untagged";
        Host.Wait(0.6f);
        Assert.True(late.gameObject);
        Assert.Null(GameObject.FindWithTag("Respawn"));
    }

    [Fact]
    public void AutoDestroyGoesAfterItsTimeOut()
    {
        GameObject splash = Make("Splash");
        GameObject drop = Make("Drop", splash);
        AutoDestroy auto = splash.AddComponent<AutoDestroy>();
        // With a 2 s timeout the object is still present at 1.9 s and gone at 2.1 s; with
        // m_DetachChildren set, its child is left in the scene without a parent.
        auto.m_TimeOut = 2;
        auto.m_DetachChildren = true;
        auto.m_WaterSoundFX = new AudioClip();
        Host.Wait(1.9f);
        Assert.True(splash.GetComponent<AudioSource>().isPlaying);
        Assert.True(splash);
        Host.Wait(0.2f);
        Assert.False(splash);
        Assert.True(drop);
        Assert.Null(drop.transform.parent);
    }

    [Fact]
    public void BombFallsAlongWorldZTurningDown()
    {
        GameObject bomb = Make("Bomb");
        bomb.transform.rotation = Quaternion.LookRotation(Vector3.right);
        Rigidbody body = bomb.AddComponent<Rigidbody>();
        // The bomb faces +x and moves along +x, yet it is expected to be at rest after 1 s, 9.8
        // units along world z, with its nose tilted below the horizontal.
        body.velocity = new Vector3(3, 0, 0);
        bomb.AddComponent<BombScript>();
        Host.Wait(1);
        Near(Vector3.zero, body.velocity);
        Near(new Vector3(0, 0, 9.8f), bomb.transform.position);
        Assert.True(bomb.transform.forward.y < -0.05f);
    }

    [Fact]
    public void SubmarineSailsUntilItFloats()
    {
        SubmarineScript submarine = Make("Submarine").AddComponent<SubmarineScript>();
        Host.Wait(1);
        Near(new Vector3(0, 0, 10), submarine.transform.position);
        submarine.Float();
        Host.Wait(1);
        Near(new Vector3(0, 0, 10), submarine.transform.position);
    }

    [Fact]
    public void AdTriggersAskForTheirSequence()
    {
        int[] sequence = { 2, 0, 1 };
        foreach (AdTriggerType trigger in new[] { AdTriggerType.OnEnable, AdTriggerType.OnClick })
            for (int category = 0; category < 3; category++)
            {
                GameObject go = Make("Ad");
                // The object is deactivated before the script is added, so Awake and OnEnable come
                // only from SetActive(true) inside the captured call.
                go.SetActive(false);
                OnClickAd ad = go.AddComponent<OnClickAd>();
                ad.adTriggerType = trigger;
                ad.adCategory = (AdCategory)category;
                string asked = GameTests.Output(() => { go.SetActive(true); ad.OnPointerClick(new PointerEventData()); });
                // Each category maps to one sequence number (0 to 2, 1 to 0, 2 to 1) for both
                // triggers. Enabling and clicking together must print exactly one line, so each
                // trigger type asks on its own event only; only the first 13 characters of the
                // line are compared.
                Assert.Equal(new[] { "ad sequence " + sequence[category] }, Array.ConvertAll(asked.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries), l => l.Substring(0, 13)));
            }
    }
}
