/*
 * When a sphero-tagged object hits it, spawns an explosion, plays the boom, hides that object and
 * sets GameInfo.Instance.playerLose immediately.
 */
using UnityEngine;

public class Flame : MonoBehaviour {
	public GameObject explosion;
	public AudioClip boom;

	void OnCollisionEnter (Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{	
			Vector3 explosionPosition = col.gameObject.transform.position;
			Instantiate(explosion, explosionPosition, new Quaternion(-90.0f, 0, 0, 90));
			audio.PlayOneShot(boom,PlayerPrefs.GetFloat("SfxVolume"));
			col.gameObject.SetActive(false);
			GameInfo.Instance.playerLose = true;
		}
	}
}
