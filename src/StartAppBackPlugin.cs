using UnityEngine;

public class StartAppBackPlugin : MonoBehaviour {
	// Use this for initialization
	void Start () {
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp (KeyCode.Escape))
		{
			// The SDK gets the back key first. The app quits only when onBackPressed returns
			// false.
			if(!StartApp.StartAppWrapper.onBackPressed(gameObject.name))
			{
				exit ();
			}
		}
	}
	
	void exit()
	{
		Application.Quit();
	}
}
