/*
 * Writes default volumes and sensitivity wherever PlayerPrefs reads zero, as an unset key does,
 * then applies the music volume to this audio.
 */
using UnityEngine;

public class Init : MonoBehaviour {

	void Start () 
	{
		if(PlayerPrefs.GetFloat("MusicVolume") == 0)
		{
			PlayerPrefs.SetFloat("MusicVolume", 0.5f);
		}

		if(PlayerPrefs.GetFloat("SfxVolume") == 0)
		{
			PlayerPrefs.SetFloat("SfxVolume", 0.5f);
		}

		if(PlayerPrefs.GetFloat("Sensitivity") == 0)
		{
			PlayerPrefs.SetFloat("Sensitivity", 20.0f);
		}

		audio.volume = PlayerPrefs.GetFloat("MusicVolume");
	}
}
