/*
 * Each frame moves this object toward the platform's x and z at displacementSpeed units per
 * second, keeping its own height.
 */
using UnityEngine;

public class FollowInPlane : MonoBehaviour {

	public GameObject platform;
	public float displacementSpeed;
	
	void Update () {
		
		Vector3 target = new Vector3();
	
		target.x = platform.transform.position.x;
		target.y = transform.position.y;
		target.z = platform.transform.position.z;
		
	transform.position = Vector3.MoveTowards(transform.position, target, displacementSpeed * Time.deltaTime);
	}
}
