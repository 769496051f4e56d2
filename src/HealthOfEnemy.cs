using UnityEngine;

public class HealthOfEnemy : MonoBehaviour {

	 /// <summary>
	 /// Enemy hit points; nothing in this class reads or changes it.
	 /// </summary>
	 public float HPOfEnemy;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
