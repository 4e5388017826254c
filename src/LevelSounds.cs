using UnityEngine;
using System.Collections;

/// <summary>
/// Plays one end-of-level clip, win or game over, optionally after a one-second delay.
/// </summary>
public class LevelSounds : MonoBehaviour {

	public AudioClip win;
	public AudioClip gameOver;
	public bool delay;
	
	bool waitingForEnd;
	
	void Start () 
	{
		audio.volume = PlayerPrefs.GetFloat("SfxVolume");
		waitingForEnd = true;
	}
	
	void Update () 
	{
		float waitTime;
		
		if(delay)
		{
			waitTime = 1.0f;
		} 
		else
		{
			waitTime = 0.0f;
		}
		
		// waitingForEnd makes sure only one end clip plays. If both states are set in the same
		// frame, the win clip is chosen.
		if(GameInfo.Instance.levelCompleted && waitingForEnd)
		{
			waitingForEnd = false;
			StartCoroutine(waitAndPlay(win, waitTime));
		}

		if(GameInfo.Instance.gameOver && waitingForEnd)
		{
			waitingForEnd = false;
			StartCoroutine(waitAndPlay(gameOver, waitTime));
		}
	}
	
	IEnumerator waitAndPlay(AudioClip fx, float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		audio.PlayOneShot(fx, PlayerPrefs.GetFloat("SfxVolume"));
	}
}
