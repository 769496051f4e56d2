/*
 * Destroys its game object m_TimeOut seconds after Start, optionally detaching children first so
 * they outlive it, and plays any assigned clip on the required AudioSource.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]

public class AutoDestroy : MonoBehaviour
{
	public bool m_DetachChildren;
	public float m_TimeOut = 5.0f;
	public AudioClip m_WaterSoundFX;
	
	void Start ()
	{		
		// destroy ourselves after timeout seconds
		Invoke ("DestroyNow", m_TimeOut);
		
		// Play Sound if we have one
		if (m_WaterSoundFX)
		{
			GetComponent<AudioSource> ().clip = m_WaterSoundFX;
			GetComponent<AudioSource> ().rolloffMode = AudioRolloffMode.Linear;
			GetComponent<AudioSource> ().playOnAwake = true;
			GetComponent<AudioSource> ().Play();
		}
	}
	
	/// <summary>
	/// Start invokes this by name, so renaming it silently stops the timer.
	/// </summary>
	public void DestroyNow ()
	{
		if(m_DetachChildren)
			transform.DetachChildren ();
		Destroy (gameObject);
	}
}
