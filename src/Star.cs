/*
 * Spins in place; a sphero-tagged object touching it spawns star dust, plays a sound and adds one
 * to GameInfo.Instance.stars.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	public GameObject starDust;
	public AudioClip starSound;
	
	void Update () 
	{
		Vector3 rotation;

		// rotateZ starts at zero each frame, so the turn is 50 degrees per second, about 0.83
		// degrees per frame at 60 fps.
		float rotateZ = 0;
		
		rotateZ += Time.deltaTime * 50.0f;
		
		if (rotateZ >= 360.0f) 
		{
			rotateZ = 0.0f;
		}
		
		rotation = new Vector3(0.0f, 0.0f, rotateZ);
		transform.Rotate(rotation);
	}
	
	void OnCollisionEnter (Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{
			Vector3 starPosition = transform.position;
			Instantiate(starDust, starPosition, new Quaternion(-90.0f, 0, 0, 90));
			starPosition.y = -1.0f;
			audio.PlayOneShot(starSound, PlayerPrefs.GetFloat("SfxVolume"));
			GameInfo.Instance.stars++;				
			gameObject.transform.position = starPosition;
		}
	}
}
