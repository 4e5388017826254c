/*
 * Drives one scripted run through the stub engine: it registers the scene builders, then feeds
 * frames with touches, clicks, tilt and collisions, and prints saved settings, sounds, scene
 * changes and GUI control texts. The fields scene and heard remember what Frame has already
 * reported, so each sound and each scene change prints once.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays the engine's part: builds the scenes the game asks for by name and plays one short run,
/// printing what changes on the way.
/// </summary>
public static class Program
{
	static string scene;
	static int heard;
	static Stage stage;

	public static void Main()
	{
		Scenes.Register();
		// Register overwrites by name, so this replaces the Stage1 builder that Scenes.Register
		// set and keeps the built Stage in stage for the collisions below.
		Engine.Register("Stage1", () => stage = Scenes.Stage1Scene());
		Engine.Load("Title");
		Frame();
		Console.WriteLine("Saved settings: music " + PlayerPrefs.GetFloat("MusicVolume") + ", effects "
			+ PlayerPrefs.GetFloat("SfxVolume") + ", sensitivity " + PlayerPrefs.GetFloat("Sensitivity"));

		// The screen is 480x320 after Engine.Reset, so with integer division this is (240, 160),
		// which falls inside the playButton overlay.
		Vector2 middle = new Vector2(Screen.width / 2, Screen.height / 2);
		Frame(Finger(middle, TouchPhase.Began));
		Frame(Finger(middle, TouchPhase.Ended));
		Frame();
		Console.WriteLine("Picker: " + string.Join(" | ", Engine.controls));
		// Click reaches the next frame only, and it acts only where a control drawn in that frame
		// has exactly this text.
		Engine.Click("Level 1 Stars 0");
		Frame();

		Input.acceleration = new Vector3(0.3f, -0.2f, -0.9f);
		Frame();
		Console.WriteLine("Tilt " + Input.acceleration + ": gravity " + Physics.gravity);
		Engine.Collide(stage.settings.sphero, stage.star);
		Frame();
		Console.WriteLine("Star taken: counter reads \"" + stage.settings.starsCount.text + "\"");
		Engine.Collide(stage.settings.sphero, stage.goal);
		Frame();
		Console.WriteLine("Goal reached: win screen shown " + stage.settings.winEN.enabled + "; saved LastLevelWon "
			+ PlayerPrefs.GetInt("LastLevelWon") + ", LastLevelPlayed " + PlayerPrefs.GetInt("LastLevelPlayed")
			+ ", Stars_L1 " + PlayerPrefs.GetInt("Stars_L1"));

		Frame(Finger(middle, TouchPhase.Began));
		Frame();
		Console.WriteLine("Ads shown: " + StartApp.StartAppWrapper.adsShown);
		// Each half-second frame moves Time.time on; the loop ends only when some script loads
		// another scene.
		while (Engine.scene == "Advertising")
			Frame(0.5f);
		Frame();
		Console.WriteLine("Picker: " + string.Join(" | ", Engine.controls));
	}

	static Touch Finger(Vector2 position, TouchPhase phase)
	{
		return new Touch { position = position, phase = phase, tapCount = 1 };
	}

	static void Frame(params Touch[] touches)
	{
		Frame(0.02f, touches);
	}

	/// <summary>One engine frame, then the sounds it played and the scene it loaded, if any.</summary>
	static void Frame(float deltaTime, params Touch[] touches)
	{
		Engine.Frame(deltaTime, touches);
		// Engine.sounds only grows, and heard counts the entries already printed.
		for (; heard < Engine.sounds.Count; heard++)
			Console.WriteLine("Sound: " + Engine.sounds[heard].clip.name + " at volume " + Engine.sounds[heard].volume);
		if (Engine.scene != scene)
		{
			scene = Engine.scene;
			Console.WriteLine("Scene loaded: " + scene);
		}
	}
}
