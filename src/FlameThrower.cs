using UnityEngine;

/// <summary>
/// Alternates fire on and off, each phase lasting fireTime seconds and starting with fire on.
/// </summary>
public class FlameThrower : MonoBehaviour {
	public ParticleSystem fire;
	public GameObject flameCollider;
	public float fireTime;
	public AudioClip torch;

	float initialtime;
	float nextFire;

	bool fireEnabled;
	bool fireStartPending;
	
	// Use this for initialization
	void Start () {
		flameCollider.SetActive(false);
		fire.emissionRate = 0;
		// Fire stays enabled for the first fireTime seconds.
		nextFire = fireTime;
		fireEnabled = true;
		fireStartPending = true;
		initialtime = Time.time;
		audio.enabled = true;
		audio.mute = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time - initialtime > nextFire)
		{
			// Stepping the deadline by a fixed fireTime keeps the cycle from drifting. With
			// fireTime 2, it toggles at 2, 4, 6 s after start.
			nextFire += fireTime;
			
			if(fireEnabled)
			{
				fireEnabled = false;
				// fireStartPending makes the sound and collider start once per on phase instead
				// of every frame.
				fireStartPending = true;
			}
			else
			{
				fireEnabled = true;
			}
		}

		// Muting stops later torch sounds once the level ends, but the fire cycle keeps running.
		if(GameInfo.Instance.gameOver || GameInfo.Instance.levelCompleted)
		{
			audio.mute = true;
		}

		
		if(fireEnabled)
		{
			if(fireStartPending)
			{
				flameCollider.SetActive(true);
				audio.PlayOneShot(torch,PlayerPrefs.GetFloat("SfxVolume"));
				fire.emissionRate = 100;
				fireStartPending = false;
			}
		}
		else
		{
			flameCollider.SetActive(false);
			fire.emissionRate = 0;
		}
	}
}
