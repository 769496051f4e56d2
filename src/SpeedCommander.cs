/*
 * Speeds up the hoMove on this object while it is within 100 units of the Player-tagged object,
 * and restores the speed it had at Start once it is farther away.
 */
using UnityEngine;

public class SpeedCommander : MonoBehaviour
{

    private hoMove m_Flighter;
    private float speedOrigin;
    private float speedInc = 30;
    Transform m_Player;
    // Use this for initialization
    void Start()
    {
        m_Flighter = GetComponent<hoMove>();
        speedOrigin = m_Flighter.speed;
        m_Player = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        float dist = Vector3.Distance(transform.position, m_Player.position);
        // Speed rises by speedInc per second with no cap, so it gains 30 after one second in
        // range.
        if (dist < 100)
        {
            //change speed
            m_Flighter.speed += Time.deltaTime * speedInc;
        }
        else
        {
            //restore speed
            m_Flighter.speed = speedOrigin;
        }
    }
}
