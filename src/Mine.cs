/*
 * A sphero-tagged object hitting the mine triggers an explosion, hides that object and sets
 * playerLose one second later.
 */
using UnityEngine;
using System.Collections;

public class Mine : MonoBehaviour {
	public GameObject explosion;
	public AudioClip boom;
	
	
	void OnCollisionEnter (Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{

			Vector3 minePosition = transform.position;
			Instantiate(explosion, minePosition, new Quaternion(-90.0f, 0, 0, 90));
			audio.PlayOneShot(boom,PlayerPrefs.GetFloat("SfxVolume"));
			// The mine is moved to y = -1 rather than destroyed, so its coroutine can still run.
			minePosition.y = -1.0f;
			transform.position = minePosition;
			col.gameObject.SetActive(false);
			StartCoroutine(waitAndShow(1.0f));
		}
	}
	
	IEnumerator waitAndShow(float waitTime) 
	{
		yield return new WaitForSeconds(waitTime);
		GameInfo.Instance.playerLose = true;
	}
}
