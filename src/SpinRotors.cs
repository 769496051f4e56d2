/*
 * Each frame, Update maps the chosen axis to a local direction, then rotates every assigned
 * propeller transform about it at the configured speed.
 */
using UnityEngine;

public class SpinRotors : MonoBehaviour {
	public enum RotorAxis{None, Forward, Upward, Sideward};
	public RotorAxis rotorAxis = RotorAxis.Forward;
	private Vector3 propelAxis = Vector3.forward;
	public float propellerRPM = 500f;
	public Transform[] forwardPropellers;

	public virtual void SpinPropeller() {
		if(forwardPropellers != null){
			foreach(Transform rotor in forwardPropellers){
				// RPM times 360/60 gives degrees per second, so 500 RPM turns each rotor 3000
				// degrees per second, scaled by frame time.
				if(rotor != null)
					rotor.Rotate(propelAxis, Time.deltaTime * propellerRPM * 360 / 60);
			}
		}else{
			propelAxis = Vector3.zero;
		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch (rotorAxis){
			case RotorAxis.Forward:
					propelAxis = Vector3.forward;
				break;
			
			case RotorAxis.Upward:
					propelAxis = Vector3.up;
				break;
			
			case RotorAxis.Sideward:
					propelAxis = Vector3.right;
				break;
				
			case RotorAxis.None:
					propelAxis = Vector3.zero;
				break;

		}
		SpinPropeller();
	}
}
