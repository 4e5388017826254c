/*
 * When a sphero-tagged object hits it, drops the switch to y = -1 and sets
 * GameInfo.Instance.levelSwitch.
 */
using UnityEngine;

public class Switch : MonoBehaviour {
	
	void OnCollisionEnter (Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{
			Vector3 tempPosition = transform.position;
			tempPosition.y = -1.0f;	
			transform.position = tempPosition;
			GameInfo.Instance.levelSwitch = true;
		}
	}
}
