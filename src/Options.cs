/*
 * Options screen. Start picks Spanish or English labels and loads three stored values. OnGUI draws
 * sliders for music volume, effects volume and tilt sensitivity, laid out in a 480x320 reference
 * space that is scaled to the screen. It copies the slider values into GameInfo on every GUI pass.
 * Update applies the music slider to this object's audio source.
 */
using UnityEngine;

public class Options : MonoBehaviour {

	public GUISkin optionsSkin;
	public AudioClip click;
	
	public float originalWidth= 480.0f;
    public float originalHeight=320.0f;

	string lblMusicVolume;
	string lblSfxVolume;
	string lblSensitivity;
	float sliderValueMusic=0.1f;
	float sliderValueSfx=0.1f;
	float oldSliderValueSfx=0.1f;
	float sliderValueSensitivity=10.0f;
	
	Vector3 scale;
	
	void Start () {
		string language =Application.systemLanguage.ToString();
		
		if(language == "Spanish")
		{	
			lblMusicVolume="Volúmen Música";
			lblSfxVolume="Volúmen Efectos";
			lblSensitivity="Sensibilidad Movimiento";
		}else
		{
			lblMusicVolume="Music Volume";
			lblSfxVolume="Sound Effects Volume";
			lblSensitivity="Tilt Sensitivity";
		}
					
		// Keys that are missing read as 0 from PlayerPrefs.GetFloat.
		sliderValueMusic =  PlayerPrefs.GetFloat("MusicVolume");
		sliderValueSfx =  PlayerPrefs.GetFloat("SfxVolume");
		oldSliderValueSfx =  PlayerPrefs.GetFloat("SfxVolume");
		sliderValueSensitivity  =  PlayerPrefs.GetFloat("Sensitivity");
		
		audio.volume = PlayerPrefs.GetFloat("MusicVolume");
	}

	
	void OnGUI () {
	
		GUI.skin=optionsSkin;
		
		scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // calculate vert scale
        scale.z = 1;

        var svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
        
		// The area is given in reference units, so on a 960-wide screen x = 48 is drawn at 96
		// pixels.
		GUILayout.BeginArea(new Rect(originalWidth*0.1f, originalHeight*0.16f, 500,400));
		
		GUILayout.BeginVertical();
		GUILayout.Label(lblMusicVolume);
		sliderValueMusic = GUILayout.HorizontalSlider (sliderValueMusic ,0.01f,1f);
		
		GUILayout.Label(lblSfxVolume);
		sliderValueSfx = GUILayout.HorizontalSlider (sliderValueSfx,0.01f,1f);
		
		GUILayout.Label(lblSensitivity);
		// This range sets the gravity strength that MainSettings later reads back as
		// "Sensitivity".
		sliderValueSensitivity = GUILayout.HorizontalSlider (sliderValueSensitivity,10,30);
		
		GUILayout.Label(string.Empty);
		
		// Only GameInfo is updated here; this class writes nothing to PlayerPrefs.
		GameInfo.Instance.musicVolume = sliderValueMusic;
		GameInfo.Instance.sFxVolume = sliderValueSfx;
		GameInfo.Instance.sensitivity = sliderValueSensitivity;
		
		GUILayout.EndVertical();
		GUILayout.EndArea();
		
		GUI.matrix = svMat; // restore matrix
		
		// Comparing with the last effects value means only the effects slider plays a click, at
		// its new volume.
		if(GUI.changed  && oldSliderValueSfx != sliderValueSfx)
		{
        	audio.PlayOneShot(click, sliderValueSfx);
			oldSliderValueSfx = sliderValueSfx;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		audio.volume = sliderValueMusic;
	
	}
}
