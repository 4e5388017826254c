/*
 * Checks stage one's controller, pause overlay, touch screens, joystick and touch pad,
 * end-of-level sounds and screen fitting. Each test starts from Play.Reset with sensitivity 15 and
 * effects volume 0.6 saved and the stage built; settings holds the stage's main settings. Most
 * checks set GameInfo flags or make a touch, run a frame, and read the result back from GameInfo,
 * player prefs, GUI textures or the camera. PauseOverlay attaches two Pause components that share
 * one set of screens and buttons.
 */
using UnityEngine;
using Xunit;

/// <summary>Level controller, pause, touch screens, joystick, end sounds and screen fitting.</summary>
public class StageTests
{
	readonly Stage stage;
	readonly MainSettings settings;

	public StageTests()
	{
		Play.Reset();
		PlayerPrefs.SetFloat("Sensitivity", 15);
		PlayerPrefs.SetFloat("SfxVolume", 0.6f);
		stage = Scenes.Stage1Scene();
		settings = stage.settings;
	}

	[Fact]
	public void EntryClearsTheLevelStateAndTakesTheSavedSensitivity()
	{
		GameInfo info = GameInfo.Instance;
		// Every flag is set and stars is 4 before entry, so the first frame must clear each of
		// them.
		info.playerLose = info.levelCompleted = info.spheroCam = info.gameOver = info.levelSwitch = true;
		info.stars = 4;
		// At level 3, entry stores LastLevelPlayed as 2, one below the level number.
		settings.level = 3;
		Engine.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("LastLevelPlayed"));
		Assert.False(info.playerLose || info.levelCompleted || info.spheroCam || info.gameOver || info.levelSwitch);
		Assert.Equal(0, info.stars);
		// myGravity comes from the saved sensitivity.
		Assert.Equal(15, settings.myGravity);
		Assert.Equal("x 0", settings.starsCount.text);
	}

	[Fact]
	public void TiltSetsGravityByViewAndTheHelpFollowsTheMode()
	{
		// Gravity is 15 times the normalized tilt, mapped by view: the fixed view uses (x, -z, y)
		// and the chase camera uses (y, z, -x).
		Input.acceleration = new Vector3(0.3f, -0.2f, 0.9f);
		Vector3 n = Input.acceleration.normalized;
		Engine.Frame();
		Assert.Equal(new Vector3(15 * n.x, -15 * n.z, 15 * n.y), Physics.gravity);
		// The fixed view shows the tilt help, hides the chase help and the joystick, and the
		// camera button shows camOn.
		Assert.True(settings.help.activeSelf && !settings.helpSC.activeSelf && !settings.joystick.guiTexture.enabled);
		Assert.Same(settings.camOn, settings.spheroCam.texture);

		GameInfo.Instance.spheroCam = true;
		Engine.Frame();
		Assert.Equal(new Vector3(15 * n.y, 15 * n.z, -15 * n.x), Physics.gravity);
		Assert.True(!settings.help.activeSelf && settings.helpSC.activeSelf && settings.joystick.guiTexture.enabled);
		Assert.Same(settings.camOff, settings.spheroCam.texture);
	}

	[Fact]
	public void ChaseCameraFollowsTheBallByTheJoystickAndReturnsToItsPose()
	{
		Transform cam = settings.gameCam.transform;
		Vector3 origin = cam.position;
		Engine.Frame();
		GameInfo.Instance.spheroCam = true;
		// In chase mode, a joystick touch at (90, 90) puts the camera 2 units from the ball in the
		// x-z plane, at height 4·0.75 + 5 = 8.
		Engine.Frame(0.02f, Play.At(90, 90, TouchPhase.Began));
		Vector3 ball = settings.sphero.transform.position;
		Assert.Equal(4, Mathf.Pow(cam.position.x - ball.x, 2) + Mathf.Pow(cam.position.z - ball.z, 2), 4);
		Assert.Equal(4 * 0.75f + 5, cam.position.y, 4);
		Assert.NotEqual(Quaternion.identity, cam.rotation);

		GameInfo.Instance.spheroCam = false;
		// Leaving chase mode restores the camera's original position and identity rotation.
		Engine.Frame();
		Assert.Equal(origin, cam.position);
		Assert.Equal(Quaternion.identity, cam.rotation);
	}

	[Fact]
	public void EachLossResetsTheBallAndItemsAndTakesALifeUntilGameOver()
	{
		// Objects tagged gameItem are returned to their start pose after each loss.
		GameObject item = new GameObject("Crate") { tag = "gameItem" };
		item.transform.position = new Vector3(1, 0, 1);
		Engine.Frame();
		GUITexture[] notices = { settings.twoLivesLeft, settings.oneLifeLeft, settings.gameOverEN };
		GUITexture[] lives = { settings.life3, settings.life2, settings.life1 };
		for (int loss = 0; loss < 3; loss++)
		{
			// Each round scatters the item and the ball, hides the ball, sets levelSwitch and then
			// flags the loss.
			item.transform.position = new Vector3(5, 5, 5);
			item.transform.Rotate(new Vector3(0, 90, 0));
			settings.sphero.transform.position = new Vector3(3, 0, 3);
			settings.sphero.SetActive(false);
			GameInfo.Instance.levelSwitch = true;
			GameInfo.Instance.spheroLock = false;
			GameInfo.Instance.playerLose = true;
			// One frame handles the loss: the ball is active again at (0, 0.5, 0), the item is
			// restored, play is locked and both flags are cleared. The notices run two lives, one
			// life, game over, and the life icons go out from 3 down to 1.
			Engine.Frame();
			Assert.True(settings.sphero.activeSelf);
			Assert.Equal(new Vector3(0, 0.5f, 0), settings.sphero.transform.position);
			Assert.Equal(new Vector3(1, 0, 1), item.transform.position);
			Assert.Equal(Quaternion.identity, item.transform.rotation);
			Assert.True(GameInfo.Instance.spheroLock && !GameInfo.Instance.levelSwitch && !GameInfo.Instance.playerLose);
			Assert.True(notices[loss].enabled);
			Assert.False(lives[loss].enabled);
			Assert.Equal(loss == 2, GameInfo.Instance.gameOver);
			// Only the third loss sets game over and mutes the stage audio.
			Assert.Equal(loss == 2, settings.audio.mute);
		}
	}

	[Fact]
	public void WinKeepsTheHigherSavedProgressAndTheBestStars()
	{
		PlayerPrefs.SetInt("LastLevelWon", 3);
		PlayerPrefs.SetInt("Stars_L1", 2);
		Engine.Frame();
		GameInfo.Instance.stars = 1;
		GameInfo.Instance.levelCompleted = true;
		Engine.Frame();
		// Winning level 1 with one star keeps the higher LastLevelWon of 3 and the saved 2 stars;
		// LastLevelPlayed is 0, one below the level.
		Assert.Equal((3, 0, 2), (PlayerPrefs.GetInt("LastLevelWon"), PlayerPrefs.GetInt("LastLevelPlayed"), PlayerPrefs.GetInt("Stars_L1")));
		Assert.True(settings.audio.mute && settings.winEN.enabled);
		// While the level stays completed, raising the count to 3 saves 3, so the best count is
		// kept on later frames as well.
		GameInfo.Instance.stars = 3;
		Engine.Frame();
		Assert.Equal(3, PlayerPrefs.GetInt("Stars_L1"));
	}

	[Theory]
	[InlineData(2, true)]
	[InlineData(3, false)]
	public void TollLevelLocksPlayShortOfTheStarsOfEarlierLevels(int starsOfLevel2, bool locked)
	{
		// Toll level 3 needs 5 stars from levels 1 and 2: 2 + 2 = 4 locks play and 2 + 3 = 5 opens
		// it. Level 3's own 9 stars are not counted.
		PlayerPrefs.SetInt("Stars_L1", 2);
		PlayerPrefs.SetInt("Stars_L2", starsOfLevel2);
		PlayerPrefs.SetInt("Stars_L3", 9);
		settings.level = 3;
		settings.tollLevel = true;
		settings.tollStars = 5;
		Engine.Frame();
		Assert.Equal(locked, GameInfo.Instance.spheroLock);
		Assert.Equal(locked, settings.tollAdviceEN.enabled);
		// The needed count is written into the text only when play is locked.
		Assert.Equal(locked ? "5" : null, settings.txtTollStars.text);
	}

	[Fact]
	public void InstructionsLockPlayAndShow()
	{
		settings.showInstructions = true;
		Engine.Frame();
		Assert.True(GameInfo.Instance.spheroLock && settings.instructionsEN.enabled);
	}

	static Pause AddPause(GUITexture texture, GUITexture screenEN, GUITexture screenES, GUITexture[] buttons)
	{
		// Pause plays its click through this source at volume 1.
		texture.gameObject.AddComponent<AudioSource>();
		Pause pause = texture.gameObject.AddComponent<Pause>();
		pause.normal = Scenes.Blank("normal");
		pause.pressed = Scenes.Blank("pressed");
		pause.click = Scenes.Silence("click");
		pause.pauseScreenEN = screenEN;
		pause.pauseScreenES = screenES;
		pause.levelsButton = buttons[0];
		pause.menuButton = buttons[1];
		pause.cancelButton = buttons[2];
		return pause;
	}

	/// <summary>The pause button and, on the overlay, its cancel button.</summary>
	static Pause[] PauseOverlay()
	{
		GUITexture screenEN = Scenes.Overlay("PauseEN", "Untagged", 0.5f, 0.5f, 0.5f, 0.5f, false);
		GUITexture screenES = Scenes.Overlay("PauseES", "Untagged", 0.5f, 0.5f, 0.5f, 0.5f, false);
		GUITexture[] buttons =
		{
			Scenes.MenuButton("levelsPauseButton", 0.3f, 0.3f, false).guiTexture,
			Scenes.MenuButton("menuPauseButton", 0.5f, 0.3f, false).guiTexture,
			Scenes.Overlay("cancelPauseButton", "cancelPauseButton", 0.7f, 0.3f, 0.1f, 0.1f, false),
		};
		GUITexture pauseButton = Scenes.Overlay("pauseButton", "pauseButton", 0.1f, 0.9f, 0.1f, 0.1f, true);
		// The second Pause sits on the cancel button, so pressing it closes the overlay that the
		// first one opened.
		return new[] { AddPause(pauseButton, screenEN, screenES, buttons), AddPause(buttons[2], screenEN, screenES, buttons) };
	}

	[Fact]
	public void PauseButtonOpensTheOverlayAndCancelClosesIt()
	{
		Pause[] pause = PauseOverlay();
		GUITexture[] overlay = { pause[0].pauseScreenEN, pause[0].levelsButton, pause[0].menuButton, pause[0].cancelButton };
		Engine.Frame();
		// Touch began shows the pressed texture and clicks. Touch ended restores the normal
		// texture, locks play, and enables the screen and its three buttons.
		Play.Tap(pause[0].guiTexture, TouchPhase.Began);
		Assert.Same(pause[0].pressed, pause[0].guiTexture.texture);
		Assert.Equal((pause[0].audio, pause[0].click, 1f), Engine.sounds[0]);
		Play.Tap(pause[0].guiTexture, TouchPhase.Ended);
		Assert.Same(pause[0].normal, pause[0].guiTexture.texture);
		Assert.True(GameInfo.Instance.spheroLock);
		Assert.All(overlay, texture => Assert.True(texture.enabled));

		// Pressing cancel unlocks play and hides all four textures.
		Play.Press(pause[1].guiTexture);
		Assert.False(GameInfo.Instance.spheroLock);
		Assert.All(overlay, texture => Assert.False(texture.enabled));

		// With the overlay hidden, a press on cancel only resets its texture to normal: the lock
		// stays, no click plays, and two sounds remain.
		GameInfo.Instance.spheroLock = true;
		pause[1].guiTexture.texture = pause[1].pressed;
		Play.Press(pause[1].guiTexture);
		Assert.Same(pause[1].normal, pause[1].guiTexture.texture);
		Assert.True(GameInfo.Instance.spheroLock);
		Assert.Equal(2, Engine.sounds.Count);
	}

	[Fact]
	public void SpanishShowsTheSpanishScreens()
	{
		Application.systemLanguage = SystemLanguage.Spanish;
		// Instructions, a toll of 1 star at level 2 with none saved, the pause overlay and the win
		// screen are all set up, so each can be checked for its Spanish version.
		settings.showInstructions = settings.tollLevel = true;
		settings.level = 2;
		settings.tollStars = 1;
		Pause pause = PauseOverlay()[0];
		Engine.Frame();
		Play.Tap(pause.guiTexture, TouchPhase.Ended);
		GameInfo.Instance.levelCompleted = true;
		Engine.Frame();
		Assert.True(settings.instructionsES.enabled && settings.tollAdviceES.enabled && settings.winES.enabled && pause.pauseScreenES.enabled);
		Assert.False(settings.instructionsEN.enabled || settings.tollAdviceEN.enabled || settings.winEN.enabled || pause.pauseScreenEN.enabled);
	}

	[Fact]
	public void TouchScreensContinueGoToTheAdAndSwitchTheChaseCamera()
	{
		Engine.Frame();
		GameInfo.Instance.spheroLock = true;
		// A touch on a hidden notice does nothing; once the notice is enabled, touching it hides
		// it and unlocks play.
		Play.Tap(settings.twoLivesLeft, TouchPhase.Began);
		Assert.True(GameInfo.Instance.spheroLock);
		settings.twoLivesLeft.enabled = true;
		Play.Tap(settings.twoLivesLeft, TouchPhase.Began);
		Assert.False(GameInfo.Instance.spheroLock || settings.twoLivesLeft.enabled);

		// Each touch on the camera button toggles chase mode without loading a scene.
		Play.Tap(settings.spheroCam, TouchPhase.Began);
		Assert.True(GameInfo.Instance.spheroCam);
		Play.Tap(settings.spheroCam, TouchPhase.Began);
		Assert.False(GameInfo.Instance.spheroCam);
		Assert.Null(Engine.sceneRequested);

		settings.winEN.enabled = GameInfo.Instance.spheroLock = true;
		// Touching the win screen hides it, unlocks play and requests the ad scene.
		Play.Tap(settings.winEN, TouchPhase.Began);
		Assert.False(GameInfo.Instance.spheroLock || settings.winEN.enabled);
		Assert.Equal("Advertising", Engine.sceneRequested);
	}

	[Fact]
	public void JoystickKnobFollowsTheFingerWithinItsBoundsAndRecentresOnRelease()
	{
		Joystick stick = settings.joystick;
		Engine.Frame();
		// A touch at (90, 90) reads as (0.75, 0.75), a move to (300, 0) is held to the bounds (1,
		// -1), and cancel recentres the knob to zero.
		Engine.Frame(0.02f, Play.At(90, 90, TouchPhase.Began));
		Assert.Equal(new Vector2(0.75f, 0.75f), stick.position);
		Engine.Frame(0.02f, Play.At(300, 0, TouchPhase.Moved));
		Assert.Equal(new Vector2(1, -1), stick.position);
		Engine.Frame(0.02f, Play.At(300, 0, TouchPhase.Canceled));
		Assert.Equal(Vector2.zero, stick.position);
		// A frame with no touch after a fresh touch began leaves the position at zero.
		Engine.Frame(0.02f, Play.At(90, 90, TouchPhase.Began));
		Engine.Frame();
		Assert.Equal(Vector2.zero, stick.position);

		// With a dead zone of 0.2 on x and 0.8 on y and normalize on, x 0.75 becomes (0.75 −
		// 0.2)/(1 − 0.2) = 0.6875, and y 0.75, inside 0.8, becomes 0.
		stick.deadZone = new Vector2(0.2f, 0.8f);
		stick.normalize = true;
		Engine.Frame(0.02f, Play.At(90, 90, TouchPhase.Began));
		Assert.Equal(0.6875f, stick.position.x, 5);
		Assert.Equal(0, stick.position.y);
	}

	[Fact]
	public void JoystickCountsTapsWithinTheTapWindow()
	{
		Joystick stick = settings.joystick;
		Engine.Frame();
		// Two ended touches 0.1 s apart count as two taps; after 0.5 s more the count is back to
		// zero.
		Engine.Frame(0.02f, Play.At(90, 90, TouchPhase.Ended));
		Engine.Frame(0.1f, Play.At(90, 90, TouchPhase.Ended));
		Assert.Equal(2, stick.tapCount);
		Engine.Frame(0.5f);
		Engine.Frame();
		Assert.Equal(0, stick.tapCount);
	}

	[Fact]
	public void TouchPadReportsTravelOverHalfItsZoneAndFadesItsTexture()
	{
		// The pad covers pixels 200 to 400 across and 0 to 100 up.
		GUITexture texture = Scenes.Overlay("Pad", "joystick", 0, 0, 0, 0, true);
		texture.pixelInset = new Rect(200, 0, 200, 100);
		Joystick pad = texture.gameObject.AddComponent<Joystick>();
		pad.touchPad = pad.fadeGUI = true;
		Engine.Frame();
		// On a fading pad, touch began sets alpha to 0.15, and release fades it to 0.025.
		Engine.Frame(0.02f, Play.At(250, 50, TouchPhase.Began));
		Assert.Equal(0.15f, texture.color.a);
		// The move from (250, 50) to (300, 75) travels 50 and 25, which are half of the
		// half-extents 100 and 50, giving (0.5, 0.5).
		Engine.Frame(0.02f, Play.At(300, 75, TouchPhase.Moved));
		Assert.Equal(new Vector2(0.5f, 0.5f), pad.position);
		Engine.Frame(0.02f, Play.At(300, 75, TouchPhase.Ended));
		Assert.Equal(Vector2.zero, pad.position);
		Assert.Equal(0.025f, texture.color.a);
	}

	[Fact]
	public void JoysticksOfAReloadedLevelReleaseAFingerAnotherLatches()
	{
		Engine.Frame();
		Engine.Load("Stage1");
		Joystick stick = GameObject.FindGameObjectsWithTag("joystick")[0].GetComponent<Joystick>();
		GUITexture texture = Scenes.Overlay("Pad", "joystick", 0, 0, 0, 0, true);
		texture.pixelInset = new Rect(200, 0, 200, 100);
		Joystick pad = texture.gameObject.AddComponent<Joystick>();
		pad.touchPad = true;
		// After the stage reload, a finger that begins on the stick and moves onto the pad ends up
		// held by the pad, not the stick.
		Engine.Frame(0.02f, Play.At(90, 90, TouchPhase.Began));
		Engine.Frame(0.02f, Play.At(250, 50, TouchPhase.Moved));
		Assert.True(pad.isFingerDown && !stick.isFingerDown);
	}

	[Fact]
	public void JoystickWithoutATextureDeactivatesItself()
	{
		// A joystick with a null texture deactivates its own object on the first frame.
		settings.joystick.guiTexture.texture = null;
		Engine.Frame();
		Assert.False(settings.joystick.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(false, true, false, "win")]
	[InlineData(true, false, true, "gameOver")]
	[InlineData(false, true, true, "win")]
	public void LevelSoundsPlayOneEndClip(bool delay, bool completed, bool over, string clip)
	{
		GameObject o = new GameObject("LevelSounds");
		o.AddComponent<AudioSource>();
		LevelSounds sounds = o.AddComponent<LevelSounds>();
		sounds.win = Scenes.Silence("win");
		sounds.gameOver = Scenes.Silence("gameOver");
		sounds.delay = delay;
		// With delay on, no clip has played by 0.9 s; without delay, one has.
		Engine.Frame();
		GameInfo.Instance.levelCompleted = completed;
		GameInfo.Instance.gameOver = over;
		Engine.Frame();
		Engine.Frame(0.9f);
		Assert.Equal(delay ? 0 : 1, Engine.sounds.Count);
		Engine.Frame(0.2f);
		// Setting both flags afterwards adds no second clip. The first end reached decides the
		// clip: win when completed, game over otherwise, and win when both are set together.
		GameInfo.Instance.levelCompleted = GameInfo.Instance.gameOver = true;
		Engine.Frame();
		Engine.Frame(1.5f);
		Assert.Equal(clip, Assert.Single(Engine.sounds).clip.name);
	}

	[Theory]
	[InlineData(480, 320, 30f, 0.42f, 45)]
	[InlineData(800, 480, 28f, 0.4f, 70)]
	[InlineData(1280, 720, 26.4f, 0.39f, 80)]
	[InlineData(1024, 600, 26.4f, 0.7f, 0)]
	public void ScreenFittingFollowsTheScreenSizeBands(int width, int height, float fieldOfView, float textY, int fontSize)
	{
		Screen.width = width;
		Screen.height = height;
		GUIText text = new GameObject("TollText").AddComponent<GUIText>();
		text.transform.position = new Vector3(0.5f, 0.7f, 0);
		ResolutionManager manager = settings.gameCam.gameObject.AddComponent<ResolutionManager>();
		manager.toll = true;
		manager.tollText = text;
		GUIAspectRatioScale scaled = new GameObject("Scaled").AddComponent<GUIAspectRatioScale>();
		Engine.Frame();
		// Only 1024×600 leaves the toll text at its starting 0.7 and sets font size 0; the other
		// sizes each get their own field of view, text height and font size.
		Assert.Equal(fieldOfView, settings.gameCam.fieldOfView);
		Assert.Equal((textY, fontSize), (text.transform.position.y, text.fontSize));
		// The scaled object gets 0.1 on x and 0.1 times the aspect ratio on y, for example 480/320
		// · 0.1 = 0.15.
		Assert.Equal(new Vector3(0.1f, (float)width / height * 0.1f, 1), scaled.transform.localScale);
	}
}
