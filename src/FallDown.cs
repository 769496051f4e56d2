/*
 * Animates a crashing aircraft and then blows it up. Update spins and drifts it each frame
 * according to its plane type. Detonate runs after seven seconds through Invoke, or earlier on
 * contact with water or the player. It disables the collider, spawns the explosion, detaches the
 * debris emitters, plays the clip and destroys the object.
 */
using UnityEngine;

[ RequireComponent(typeof(AudioSource)) ]
public class FallDown : MonoBehaviour {
	public Transform explosion;
	public Transform waterParticle;
	public GameObject brokenParticleEffect;
	public AudioClip m_ExplosionSoundFx;
	public enum TypeOfPlane{Flighter, Chopper};
	
	public TypeOfPlane m_TypeOfPlane = TypeOfPlane.Chopper;
	private float rotationSpeed= 150;
	private float speed= 100;

	
	
	/// <summary>
	/// Set once a contact detonation has run, but only the water branch checks it, so the splash
	/// spawns once.
	/// </summary>
	bool explosed;
	
	void Awake()
	{
		gameObject.SetActive(true);
	}
	
	// Use this for initialization
	void Start () {
		Invoke ("Detonate", 7.0f);
		Destroy (gameObject, 7.5f);
	}
	void Update()
	{
		if(m_TypeOfPlane == TypeOfPlane.Chopper)
		{
			// The chopper spins at 300 degrees per second about world up and drifts 5 units per
			// second diagonally.
			transform.Rotate(Vector3.up * Time.deltaTime * rotationSpeed * 2, Space.World);
			transform.Translate((Vector3.forward + Vector3.right) * Time.deltaTime * 5, Space.World);
		}
		else
		{
			transform.Rotate((Vector3.up + Vector3.left) * Time.deltaTime, Space.World);
			// Rolls about its own nose at 330 degrees per second.
			transform.Rotate(transform.forward * Time.deltaTime * 330, Space.World);
			transform.Translate(transform.forward * Time.deltaTime * speed + transform.right * Time.deltaTime * 10, Space.World);
		}
	}
	void OnCollisionEnter(Collision c)
	{
		if(c.collider.gameObject.CompareTag("Water") && !explosed )
		{
			Detonate();
			EffectWaterParticle();
			explosed = true;
			if(m_TypeOfPlane == TypeOfPlane.Flighter)
			{
				var blink = (MeshRenderer[]) GetComponentsInChildren(typeof(MeshRenderer));
				foreach(MeshRenderer bn in blink)
				{
					bn.enabled = false;
				}
			}
			return;
		}
		if(c.collider.gameObject.tag == "Player")
		{
			var blink = (MeshRenderer[]) GetComponentsInChildren(typeof(MeshRenderer));
			foreach(MeshRenderer bn in blink)
			{
				bn.enabled = false;
			}
			Detonate();
			explosed = true;
		}
	}
	
	void Detonate () {
		// A detonation on contact drops the one scheduled at seven seconds.
		CancelInvoke ("Detonate");

		// Caps spin speed at one frame's delta, so at 60 fps it becomes about 0.0167 and a chopper
		// nearly stops turning.
		rotationSpeed = Mathf.Clamp(rotationSpeed,0,Time.deltaTime);
		gameObject.GetComponent<Collider>().enabled = false;
		if(explosion != null)
		{
			Transform go = Instantiate(explosion, transform.position, transform.rotation);
			Destroy(go.gameObject, 1.0f);
		}
		
		if(brokenParticleEffect!= null)
		{
			var emitters = (ParticleEmitter[]) brokenParticleEffect.GetComponentsInChildren(typeof(ParticleEmitter));
			foreach(ParticleEmitter em in emitters)
			{
				em.emit = false;
				// Detaching keeps the existing particles alive after this object is destroyed,
				// while emission stops.
				em.transform.parent = null;
			}
		}

		if (m_ExplosionSoundFx)
		{
			GetComponent<AudioSource>().clip = m_ExplosionSoundFx;
			GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;
			GetComponent<AudioSource>().playOnAwake = true;
			GetComponent<AudioSource>().loop = false;
			GetComponent<AudioSource>().Play();
			// Waits for the clip to end, since destroying the object would cut off its
			// AudioSource.
			Destroy(gameObject, m_ExplosionSoundFx.length);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	void EffectWaterParticle ()
	{
		if (waterParticle)
		{
			Instantiate(waterParticle, transform.position, Quaternion.identity);
		}
	}
}
