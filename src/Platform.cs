/*
 * Moves the platform back and forth along one axis between its starting position and the
 * coordinate target. The axis is chosen by the first set flag among northSouth, eastWest and
 * upDown. When switched is set, the platform only moves while GameInfo.Instance.levelSwitch is
 * set.
 */
using UnityEngine;

public class Platform : MonoBehaviour {
	
	public bool northSouth;
	public bool eastWest;
	public bool upDown;
	public bool switched;
	public float target;
	public float displacementSpeed;
	
	Vector3 originalPosition;
	Vector3 targetPosition;
	
	void Start () 
	{
		originalPosition =  transform.position;
		if(northSouth)
		{
			targetPosition = new Vector3(originalPosition.x, originalPosition.y, target);
			
		}
		else if(eastWest)
		{					
			targetPosition = new Vector3(target, originalPosition.y, originalPosition.z);			
		}
		else if(upDown)
		{					
			targetPosition = new Vector3(originalPosition.x, target, originalPosition.z);	
		}
	}
	
	void Update () {
		
		if(switched)
		{
			if(GameInfo.Instance.levelSwitch)
			{
				move();
			}
		}
		else
		{
			move();
		}
	}
	
	void move()
	{
		Vector3 temp;
		
		if(northSouth)
		{
			// Exact float equality works because MoveTowards lands exactly on the target once the
			// remaining distance fits in one frame's step. The endpoints are then swapped so the
			// following frames head back.
			if(transform.position.z == targetPosition.z)
			{
				temp = originalPosition; 
				originalPosition = targetPosition;
				targetPosition = temp;
			}
		}
		else if(eastWest)
		{
			if(transform.position.x == targetPosition.x)
			{
				temp = originalPosition; 
				originalPosition = targetPosition;
				targetPosition = temp;
			}
		}
		else if(upDown)
		{
			if(transform.position.y == targetPosition.y)
			{
				temp = originalPosition; 
				originalPosition = targetPosition;
				targetPosition = temp;
			}
		}

		
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, displacementSpeed * Time.deltaTime);
	}
}
