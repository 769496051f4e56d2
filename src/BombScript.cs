/*
 * Moves the object along world forward at 9.8 units per second while slowly turning it to face
 * down; doBomb clears any starting Rigidbody velocity.
 */
using UnityEngine;

public class BombScript : MonoBehaviour {

    public bool doBomb = true;
    public float velocity = 1f;

    // Use this for initialization
    void Start () {
        if (doBomb)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }
	
	// Update is called once per frame
	void Update () {
        transform.Translate(Vector3.forward * Time.deltaTime * 9.8f, Space.World);
        // Turning never changes the path, since movement uses world forward rather than the
        // object's own facing.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Vector3.down), Time.deltaTime * 0.1f);
    }
}
