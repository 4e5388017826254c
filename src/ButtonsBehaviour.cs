/*
 * Turns the attached GUITexture into a touch button. It picks English or Spanish textures from the
 * system language and shows the pressed texture when a touch begins on it. When the touch is
 * released, it acts according to the texture's tag, mostly by loading another scene and sometimes
 * by first updating GameInfo or PlayerPrefs.
 */
using UnityEngine;

public class ButtonsBehaviour : MonoBehaviour {
	
	public Texture normalEN;
	public Texture pressedEN;
	public Texture normalES;
	public Texture pressedES;
	public AudioClip click;
	
	private Texture  normal;
	private Texture  pressed;
	
	/// <summary>
	/// Only the exact system language Spanish gets the ES textures; every other language falls back
	/// to the EN pair.
	/// </summary>
	void Start() {
		
		audio.volume = PlayerPrefs.GetFloat("SfxVolume");
		
		string language = Application.systemLanguage.ToString();
		
		if(language == "Spanish")
		{
			normal = normalES;
			pressed = pressedES;
		}
		else
		{
			normal = normalEN;
			pressed = pressedEN;
		}
		guiTexture.texture = normal;
	}
	
	void Update() {
		if (Input.touches.Length > 0) {		
			// Loop through all detected touches
			for (int i = 0; i < Input.touchCount; i++) {
				
				// Prossess touch within GUI texture
				if (guiTexture != null) {
					if (guiTexture.HitTest(Input.GetTouch(i).position)) {
						
						if (Input.GetTouch(i).phase == TouchPhase.Began && guiTexture.enabled) {
							audio.PlayOneShot(click,PlayerPrefs.GetFloat("SfxVolume"));
							guiTexture.texture = pressed;
						}
						// When touched and relieved, load next level
						if (Input.GetTouch(i).phase == TouchPhase.Ended) {
							
							// Release restores the normal texture even on a disabled texture,
							// while each action below also requires it to be enabled.
							guiTexture.texture = normal;
							
							if(guiTexture.tag == "playButton" && guiTexture.enabled)
							{
								// While adsOn is false the press goes straight to LevelLoader.
								// adsOn is then set true, so a later press on the same GameInfo
								// passes through the Advertising scene first.
								if(GameInfo.Instance.adsOn)
									Application.LoadLevel("Advertising");
								else
									Application.LoadLevel("LevelLoader");
								
								GameInfo.Instance.adsOn = true;
							}

							if(guiTexture.tag == "advertisingBackButton" && guiTexture.enabled)
							{
								Application.LoadLevel("LevelLoader");
							}

							if(guiTexture.tag == "optionsButton" && guiTexture.enabled)
							{
								Application.LoadLevel("Options");
							}
							
							if(guiTexture.tag == "levelsPauseButton" && guiTexture.enabled)
							{
								GameInfo.Instance.spheroLock = false;
								Application.LoadLevel("Advertising");
							}
							
							if(guiTexture.tag == "menuPauseButton" && guiTexture.enabled)
							{
								GameInfo.Instance.spheroLock = false;
								Application.LoadLevel("Title");
							}
							
							if(guiTexture.tag == "optionsBackButton" && guiTexture.enabled)
							{
								
								// Persists the volume and sensitivity held in GameInfo before
								// returning to the title, so other scenes can read them back from
								// PlayerPrefs.
								PlayerPrefs.SetFloat("MusicVolume", GameInfo.Instance.musicVolume);
								PlayerPrefs.SetFloat("SfxVolume", GameInfo.Instance.sFxVolume);
								PlayerPrefs.SetFloat("Sensitivity", GameInfo.Instance.sensitivity);
								
								Application.LoadLevel("Title");
							}

							if(guiTexture.tag == "toTitleBackButton" && guiTexture.enabled)
							{
								Application.LoadLevel("Title");
							}
							
							if(guiTexture.tag == "infoButton" && guiTexture.enabled)
							{
								Application.LoadLevel("Credits");
							}
						}
					}
				}
			}		
		}
	}
}
