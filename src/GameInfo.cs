/*
 * Shared game state: flags, star count and option values, reached by other scripts through
 * Instance.
 */
using UnityEngine;

public class GameInfo : MonoBehaviour {

	public bool playerLose;
	public bool levelCompleted;
	public bool spheroLock;
	public bool spheroCam;
	public bool adsOn;
	public bool bannersOn;
	public bool levelSwitch;
	
	public bool gameOver;
	public int stars;
	
	public float musicVolume;
	public float sFxVolume;
	public float sensitivity;
	
	#region singleton
	static GameInfo instance;
	
	public static GameInfo Instance
	{
        get
		{
			// The first access creates a GameObject named GameInfo to hold the component.
			return instance ?? ( instance = new GameObject("GameInfo").AddComponent<GameInfo>() );
        }
	}
	#endregion
}
