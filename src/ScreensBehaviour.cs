/*
 * Reacts to a touch that begins on this object's enabled GUITexture, acting by tag.
 * "continueScreen" hides itself and clears the GameInfo lock. "toLevelLoaderScreen" also loads the
 * "Advertising" scene. "spheroCam" toggles the GameInfo flag that MainSettings uses to switch
 * camera, tilt mapping and help screens.
 */
using UnityEngine;

public class ScreensBehaviour : MonoBehaviour {

	void Update()
	{
		if(Input.touches.Length > 0)
		{
			for(int i=0; i<Input.touchCount ; ++i)
			{
				if(guiTexture!=null)
				{
					if (guiTexture.HitTest(Input.GetTouch(i).position))
			        {
						if(Input.GetTouch(i).phase == TouchPhase.Began)
						{
							if(guiTexture.tag == "continueScreen" && guiTexture.enabled)
							{
								GameInfo.Instance.spheroLock = false;
								guiTexture.enabled = false;
							}
							
							if(guiTexture.tag == "toLevelLoaderScreen" && guiTexture.enabled)
							{
								GameInfo.Instance.spheroLock = false;
								
								Application.LoadLevel("Advertising");
								guiTexture.enabled = false;
							}
							
							if(guiTexture.tag == "spheroCam" && guiTexture.enabled)
							{
								if(GameInfo.Instance.spheroCam)
								{
									
									GameInfo.Instance.spheroCam = false;
								}else
								{
									
									GameInfo.Instance.spheroCam = true;
								}
							}
						}
					}
				}
			}
		}
	}
}
