/*
 * Handles touches on a GUITexture button. When a touch begins on an enabled button it plays a
 * click and shows the pressed texture. When the touch ends, the button's tag decides the action:
 * "pauseButton" sets the GameInfo lock and shows the pause screen and its buttons, and
 * "cancelPauseButton" reverses both.
 */
using UnityEngine;

public class Pause : MonoBehaviour {

	public Texture normal;
	public Texture pressed;
	
	public AudioClip click;
	
	public GUITexture pauseScreenEN;
	public GUITexture pauseScreenES;
	
	public GUITexture levelsButton;
	public GUITexture menuButton;
	public GUITexture cancelButton;
	
	GUITexture pauseScreen;
	
	// Use this for initialization
	void Start () {
		audio.volume = PlayerPrefs.GetFloat("SfxVolume");
		
		string language =Application.systemLanguage.ToString();
		
		if(language == "Spanish")
		{	
			pauseScreen = pauseScreenES;
		}else
		{
			pauseScreen = pauseScreenEN;
		}
	}
	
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
							if(guiTexture.enabled)
							{
								audio.PlayOneShot(click);
						    	guiTexture.texture=pressed;
							}
						}
						if(Input.GetTouch(i).phase == TouchPhase.Ended)
						{
							// The normal texture comes back on release even if the button is
							// disabled.
							guiTexture.texture=normal;
							if(guiTexture.tag == "pauseButton" && guiTexture.enabled)
							{
								GameInfo.Instance.spheroLock = true; 
								
								pauseScreen.enabled=true;
								
								levelsButton.enabled=true;
								menuButton.enabled=true;
								cancelButton.enabled=true;
							}
							
							if(guiTexture.tag == "cancelPauseButton" && guiTexture.enabled)
							{
								GameInfo.Instance.spheroLock = false;
								
								pauseScreen.enabled=false;
								
								levelsButton.enabled=false;
								menuButton.enabled=false;
								cancelButton.enabled=false;
							}
						}
					}
				}
			}
		}
	}
}
