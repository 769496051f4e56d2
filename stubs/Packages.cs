// Stand-ins for the smaller packages: hoMove (the waypoint mover; the path is not rebuilt, it
// flies straight ahead at its speed), RadarSystem and TouchController (components that
// GameManager only turns on and off), and AdManager (the ad service, not rebuilt: it prints the
// sequence asked for and shows no ad).
using System;
using UnityEngine;

public class hoMove : MonoBehaviour
{
    public float speed;

    void Update()
    {
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}

public class RadarSystem : MonoBehaviour
{
}

public class TouchController : MonoBehaviour
{
}

public class AdManager
{
    public static AdManager Instance = new AdManager();

    public void ShowSequence(int sequence)
    {
        Console.WriteLine("ad sequence " + sequence + " asked for (no ad service here)");
    }
}
