/*
 * Has StartApp.StartAppWrapper show and preload an ad when the object awakes, then loads the
 * LevelLoader scene once waitTime seconds have passed since Start.
 */
using UnityEngine;

public class AdLauncher : MonoBehaviour
{
	public float waitTime;
	public GUITexture  backButton;

	float initialtime;

	void Start () 
	{
		StartApp.StartAppWrapper.loadAd();
		initialtime = Time.time;
	}
	
	void Awake()
	{
		StartApp.StartAppWrapper.showAd();
		StartApp.StartAppWrapper.loadAd();
	}
	
	void Update()
	{
		if(Time.time - initialtime > waitTime)
		{
			Application.LoadLevel("LevelLoader");
			backButton.enabled = true;
		}
	}
}
