/*
 * Runs one level. At start it picks Spanish or English screens by system language, loads the
 * stored sensitivity and music volume, records the pose of every "gameItem" object and resets the
 * shared GameInfo flags. Each frame, Update turns the device tilt into Physics.gravity and reacts
 * to GameInfo flags: a loss restores the sphere and items and spends a life, and completion saves
 * progress to PlayerPrefs. LateUpdate then places the camera, either circling the sphere under
 * joystick control or at its starting pose.
 */
using UnityEngine;
using System.Collections;

public class MainSettings : MonoBehaviour {

	public int level;
	public float myGravity;
	/// <summary>
	/// Set to 3 in Start and reduced by one each time GameInfo reports a loss.
	/// </summary>
	private int lives;
	public bool showInstructions=false;
	
	public bool tollLevel=false;
	public int tollStars=0;
	
	
	public GameObject sphero;
	public GameObject sphera;
	public GameObject help;
	public GameObject helpSC;
	
	public Joystick joystick;
	
	public GUITexture instructionsEN;
	public GUITexture instructionsES;
	public GUITexture tollAdviceEN;
	public GUITexture tollAdviceES;
	
	public GUITexture winEN;
	public GUITexture winES;
	public GUITexture oneLifeLeft;
	public GUITexture twoLivesLeft;
	public GUITexture gameOverEN;
	public GUITexture gameOverES;
	public GUITexture life1;
	public GUITexture life2;
	public GUITexture life3;
	
	public GUITexture spheroCam;
	public Texture camOn;
	public Texture camOff;
	
	public GUIText starsCount;
	public GUIText txtTollStars;
	
	private GUITexture instructions;
	private GUITexture tollAdvice;
	private GUITexture win;
	private GUITexture gameOver;
	
	Vector3 originalCamPosition;
	
	Vector3 scRotation;
	
	Vector3 spheroOrigin;
	
	public Camera gameCam;
	
	Quaternion originalCamRotation;
	
	/// <summary>
	/// Filled in Start in the same order as sceneObjects, so index i holds the starting pose of
	/// sceneObjects[i].
	/// </summary>
	ArrayList originalPositions;
	ArrayList originalRotations;
	GameObject[] sceneObjects;
	
	float camAngle;
	
	Vector3 scale;
	
	public float originalWidth= 480.0f;
    public float originalHeight=320.0f;
	
	void Start () {
		string language =Application.systemLanguage.ToString();
		
		if(language == "Spanish")
		{	
			instructions = instructionsES;
			tollAdvice = tollAdviceES;
			win=winES;
			gameOver=gameOverES;
		}else
		{
			instructions = instructionsEN;
			tollAdvice = tollAdviceEN;
			win=winEN;
			gameOver=gameOverEN;
		}
		
		// Used in Update as the length of the gravity vector.
		myGravity = PlayerPrefs.GetFloat("Sensitivity");
		audio.volume = PlayerPrefs.GetFloat("MusicVolume");
		   		
		PlayerPrefs.SetInt("LastLevelPlayed", level-1);
			
		sceneObjects = GameObject.FindGameObjectsWithTag("gameItem");
		
		originalPositions = new ArrayList();
		originalRotations = new ArrayList();
		
		foreach(GameObject theObject in sceneObjects)
		{
			Vector3 position = new Vector3(theObject.transform.position.x, theObject.transform.position.y, theObject.transform.position.z);
			Quaternion rotation = new Quaternion(theObject.transform.rotation.x, theObject.transform.rotation.y, theObject.transform.rotation.z, theObject.transform.rotation.w);
			
			originalPositions.Add(position);
			originalRotations.Add(rotation);
		}
		
		GameInfo.Instance.playerLose = false;
		GameInfo.Instance.levelCompleted = false;
		GameInfo.Instance.spheroCam = false;
		GameInfo.Instance.gameOver = false;
		GameInfo.Instance.stars = 0;
		GameInfo.Instance.levelSwitch = false;
		
		
		GameInfo.Instance.bannersOn = false;
		
		spheroOrigin = sphero.transform.position;
		
		lives = 3;
		
		originalCamPosition = gameCam.transform.position;
		originalCamRotation = gameCam.transform.rotation;
		
		scRotation = new Vector3(-5, 0, 0);
		
		// A toll level stays locked with its advice shown while the stars earned on earlier levels
		// are fewer than tollStars.
		if(tollLevel)
		{
			if(accumulatedStars() < tollStars)
			{
				GameInfo.Instance.spheroLock = true;
				tollAdvice.enabled = true;
				txtTollStars.text = tollStars.ToString();
			}
		}
		
		if(showInstructions)
		{
			GameInfo.Instance.spheroLock = true;
			instructions.enabled = true;
		}
	}
	
	void LateUpdate()
	{
		if(GameInfo.Instance.spheroCam)
		{
			Vector3 camPosition;
			
			// hip = sqrt(x² + 1), so camAngle = acos(x / hip) lies strictly between 0 and π. For x
			// = 0 the angle is π/2; adding π/2 gives π, which puts the camera 2 units along -x
			// from the sphere. Height runs from 1 to 9 as joystick y goes from -1 to 1.
			float hip = Mathf.Sqrt(Mathf.Pow(joystick.position.x,2) + 1);
			camAngle = Mathf.Acos(joystick.position.x/hip);
			
			camPosition = sphero.transform.position;
			
			camPosition.z += 2 * Mathf.Sin(camAngle + Mathf.PI/2);
			camPosition.x += 2 * Mathf.Cos(camAngle + Mathf.PI/2);
			camPosition.y = 4*joystick.position.y + 5;
			
			gameCam.transform.position = camPosition;
			
			gameCam.transform.LookAt(sphero.transform.position);
			
			gameCam.transform.Rotate(scRotation);
		}else
		{
			// Restores the pose recorded in Start on every frame while the sphere camera is off.
			gameCam.transform.position = originalCamPosition;
			gameCam.transform.rotation = originalCamRotation;
		}
			
	}
	
	// Update is called once per frame
	void Update () {
		// Remaps the normalised accelerometer reading onto world axes. With the sphere camera on,
		// (ax, ay, az) becomes (ay, az, -ax). Otherwise y and z are swapped, and z is first forced
		// to be zero or less, so a reading with z = 0.6 yields y = -0.6.
		Vector3 acceleration = Input.acceleration.normalized;
		float temp;
		if(GameInfo.Instance.spheroCam)
		{
			helpSC.SetActive (true);
			help.SetActive (false);
			joystick.guiTexture.enabled=true;
			spheroCam.texture=camOff;
			
			temp = acceleration.z;
			acceleration.z = acceleration.y;
			acceleration.y = temp;
			temp = acceleration.x;
			acceleration.x = acceleration.z;
			acceleration.z = temp * -1;
			
		}else
		{
			helpSC.SetActive(false);
			help.SetActive(true);
			joystick.guiTexture.enabled=false;
			spheroCam.texture=camOn;
			
			temp = acceleration.z;
			if(temp>0)
				temp = temp * -1;
			
			acceleration.z = acceleration.y;
			acceleration.y = temp;
		}
		Physics.gravity = myGravity * (acceleration);
		
		if(!GameInfo.Instance.spheroLock)
		{
			audio.mute = false;
		}
		
		// GameInfo raises this flag. The handler clears it again, so one loss costs exactly one
		// life.
		if(GameInfo.Instance.playerLose)
		{
			if(!sphero.activeSelf)
			{
				sphero.SetActive(true);
			}
			
			sphero.transform.position = spheroOrigin;
			positionateObjects();
			
			GameInfo.Instance.spheroLock = true;
			GameInfo.Instance.playerLose = false;
			GameInfo.Instance.levelSwitch = false;
			
			lives--;
			if(lives==2)
			{
				twoLivesLeft.enabled = true;
				life3.enabled = false;
			}
			if(lives ==1)
			{
				oneLifeLeft.enabled = true;
				life2.enabled = false;
			}
			// At zero lives the music is muted and the game-over screen is shown.
			if(lives == 0)
			{
				audio.mute = true;
				life1.enabled = false;
				GameInfo.Instance.gameOver = true;
				gameOver.enabled  = true;
			}
		}
		
		// This block runs on every frame while the flag stays set. The PlayerPrefs writes happen
		// only when the stored value is lower.
		if(GameInfo.Instance.levelCompleted)
		{
			audio.mute = true;
			
			if(level > PlayerPrefs.GetInt("LastLevelWon"))
			{
				PlayerPrefs.SetInt("LastLevelWon",level);
				PlayerPrefs.SetInt("LastLevelPlayed",level);
			}
		
			// Keeps the best star count for each level under the key "Stars_L" followed by the
			// level number.
			if(PlayerPrefs.GetInt("Stars_L"+level.ToString()) < GameInfo.Instance.stars)
			{
				PlayerPrefs.SetInt("Stars_L"+level.ToString(),GameInfo.Instance.stars);
			}
			
			win.enabled = true;
		}		
	}
	
	void OnGUI()
	{
		// Example: a 960x640 screen gives a scale of (2, 2, 1) against the 480x320 reference.
		scale.x = Screen.width/originalWidth; // calculate hor scale
        scale.y = Screen.height/originalHeight; // calculate vert scale
        scale.z = 1;

        var svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, scale);
        
		starsCount.text = "x " + GameInfo.Instance.stars.ToString();
		GUI.matrix = svMat; // restore matrix
	}
	
	/// <summary>
	/// Depends on sceneObjects keeping the order it had when the poses were recorded in Start.
	/// </summary>
	void positionateObjects()
	{
		int i = 0;
		
		foreach(GameObject theObject in sceneObjects)
		{
			theObject.transform.position = (Vector3)originalPositions[i];
			theObject.transform.rotation = (Quaternion) originalRotations[i];
			
			i++;
		}
	}
	
	/// <summary>
	/// Adds up the stored stars for levels 1 to level-1; for level 1 the sum is 0.
	/// </summary>
	int accumulatedStars()
	{
		int stars=0;
		
		for(var i=1; i<level; i++)
		{
			stars += PlayerPrefs.GetInt("Stars_L"+i.ToString());
		}
		
		return stars;
	}
}
