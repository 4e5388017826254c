using UnityEngine;

/// <summary>
/// End of the level: completes it when the ball touches it.
/// </summary>
public class Goal : MonoBehaviour {
	
	void OnCollisionEnter (Collision col ) 
	{
		if(col.gameObject.CompareTag("sphero"))
		{
			GameInfo.Instance.levelCompleted = true;
		}
	}
}
