/*
 * Sets the camera field of view at start by screen size tiers, and can resize and move a toll
 * text. The checks run in order and a later match overrides an earlier one. Sizes that match no
 * tier keep 26.4.
 */
using UnityEngine;

public class ResolutionManager : MonoBehaviour {

	public bool toll=false;
	public GUIText tollText;
	
	void Start () {
		
		camera.fieldOfView = 26.4f;
		
		if(Screen.width <= 480 && Screen.height <= 320)
		{
			camera.fieldOfView = 30.0f;
			
			if(toll)
			{
				Vector3 newPosition = tollText.transform.position;
				newPosition.y = .42f;
				tollText.transform.position = newPosition;
				tollText.fontSize = 45;
			}
		}
		
		// Example: an 800x480 screen matches only this tier, giving a field of view of 28.
		if(Screen.width > 480 && Screen.width <=800 && Screen.height <=480)
		{
			camera.fieldOfView = 28.0f;
			if(toll)
			{
				Vector3 newPosition = tollText.transform.position;
				newPosition.y = .4f;
				tollText.transform.position = newPosition;
				tollText.fontSize = 70;
			}
		}
		
		if(Screen.width >= 1280 && Screen.height >=720)
		{
			camera.fieldOfView = 26.4f; 
			if(toll)
			{
				Vector3 newPosition = tollText.transform.position;
				newPosition.y = .39f;
				tollText.transform.position = newPosition;
				tollText.fontSize = 80;
			}
		}
	}
	
}
