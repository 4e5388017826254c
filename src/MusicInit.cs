/*
 * Sets this object's audio volume from the stored MusicVolume preference at start.
 */
using UnityEngine;

public class MusicInit : MonoBehaviour {

	void Start () 
	{
		audio.volume = PlayerPrefs.GetFloat("MusicVolume");
	}
}
