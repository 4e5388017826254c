/*
 * Unmutes this object's audio only while GameInfo.Instance.levelSwitch is set, and disables the
 * audio once the game is over or the level is completed.
 */
using UnityEngine;

public class BigRollingMine : MonoBehaviour {
	
	void Start () 
	{
		audio.volume = PlayerPrefs.GetFloat("SfxVolume");
		audio.enabled = true;
		audio.mute = true;
	}
	
	void Update () 
	{
		if(GameInfo.Instance.gameOver || GameInfo.Instance.levelCompleted)
		{
			audio.enabled = false;
		}
		
		if(GameInfo.Instance.levelSwitch)
		{
			audio.mute = false;
		}
		else
		{
			audio.mute = true;
		}
	}
}
