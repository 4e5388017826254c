/*
 * When an object tagged sphero hits it, spawns a splash at that object, plays the splash sound,
 * hides the object and one second later sets GameInfo.Instance.playerLose.
 */
using UnityEngine;
using System.Collections;

public class BadCrocodile : MonoBehaviour {
	public GameObject splash;
	public AudioClip splashSound;

	void OnCollisionEnter (Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{
			Vector3 bubblePosition = col.gameObject.transform.position;
			Instantiate(splash,bubblePosition, Quaternion.identity);
			audio.PlayOneShot(splashSound);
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
