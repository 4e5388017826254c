/*
 * Rolls a mine back and forth along z or x between its start and target. It moves at
 * displacementSpeed and spins at step degrees per second around the axis across its path. When
 * switched is set, it waits for GameInfo.Instance.levelSwitch, and direction sets the sense of the
 * spin.
 */
using UnityEngine;

public class RollingMine : MonoBehaviour {
	
	public bool northSouth;
	public bool eastWest;
	public bool switched;
	public float target;
	public float step;
	public float displacementSpeed;
	
	int direction;
	float initialLocation;
	float finalLocation;
	Vector3 originalPosition;
	Vector3 targetPosition;
	
	void Start () 
	{
		originalPosition =  transform.position;
		
		if(northSouth)
		{
			targetPosition = new Vector3(originalPosition.x, originalPosition.y, target);
			
			initialLocation = originalPosition.z;
			finalLocation = targetPosition.z;
			
			if(initialLocation < finalLocation)
			{
				direction = 1;
			}
			else
			{
				direction = -1;
			}
		}
		else if(eastWest)
		{		
			targetPosition = new Vector3(target, originalPosition.y, originalPosition.z);
			
			initialLocation = originalPosition.x;
			finalLocation = targetPosition.x;
			
			if(initialLocation < finalLocation)
			{
				// The sign is inverted here because a positive z rotation carries the top of the
				// mine toward negative x, while a positive x rotation carries it toward positive
				// z.
				direction = -1;
			}
			else
			{
				direction = 1;
			}
		}
	}
	
	void Update () 
	{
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
		Vector3 rotation = Vector3.zero;
		
		if(northSouth)
		{
			rotation.x = (Time.deltaTime * step * direction);
			
			// On reaching the end, the endpoints swap and direction flips, so travel and spin
			// reverse together.
			if(transform.position.z == targetPosition.z)
			{
				Vector3 temp = originalPosition; 
				originalPosition = targetPosition;
				targetPosition = temp;
				direction *= -1;
			}
		}
		else if(eastWest)
		{
			rotation.z = (Time.deltaTime * step * direction);
			
			if(transform.position.x == targetPosition.x)
			{
				Vector3 temp = originalPosition; 
				originalPosition = targetPosition;
				targetPosition = temp;
				direction *= -1;
			}
		}
		
		transform.position = Vector3.MoveTowards(transform.position, targetPosition, displacementSpeed * Time.deltaTime);
		
		transform.Rotate(rotation);
	}
}
