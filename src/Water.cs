/*
 * Drifts the water along x at one unit per second. A sphero-tagged object that hits it gets a
 * splash and is hidden, and playerLose is set one second later.
 */
using UnityEngine;
using System.Collections;

public class Water : MonoBehaviour {
	public GameObject splash;
	public AudioClip splashSound;

	void Update()
	{
		Vector3 temp = transform.position;
		// Once x reaches 372 it jumps back to 182, so the drift loops over a 190-unit range.
		if(temp.x >= 372.0f)
			temp.x = 182;
		else
			temp.x += 1.0f * Time.deltaTime;

		transform.position = temp;
	
	}
	void OnCollisionEnter(Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{
			Vector3 bubblePosition = col.gameObject.transform.position;
			Instantiate(splash,bubblePosition, Quaternion.identity);
			audio.PlayOneShot(splashSound,PlayerPrefs.GetFloat("SfxVolume"));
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
