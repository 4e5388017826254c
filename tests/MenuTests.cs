/*
 * Exercises the menu scenes through touch and GUI doubles: buttons, the options sliders, the ad
 * screen, the back key, link buttons and the paged level picker. The constructor saves music 0.4,
 * effects 0.6 and sensitivity 15, which the assertions expect. Play.Tap puts a touch at the centre
 * of a texture's screen rect. Engine.controls holds the labels drawn in a frame. Engine.sounds
 * records each clip played, with its source and volume. Options and Picker build those screens
 * and, for the picker, preset saved progress and draw one frame.
 */
using StartApp;
using UnityEngine;
using Xunit;

/// <summary>Menus, settings, ad screen, back key, links and the level picker.</summary>
public class MenuTests
{
	public MenuTests()
	{
		Play.Reset();
		PlayerPrefs.SetFloat("MusicVolume", 0.4f);
		PlayerPrefs.SetFloat("SfxVolume", 0.6f);
		PlayerPrefs.SetFloat("Sensitivity", 15);
	}

	[Fact]
	public void MusicInitSetsTheSavedMusicVolume()
	{
		GameObject music = new GameObject("Music");
		AudioSource source = music.AddComponent<AudioSource>();
		music.AddComponent<MusicInit>();
		Engine.Frame();
		// The music source takes the saved 0.4 after the first frame.
		Assert.Equal(0.4f, source.volume);
	}

	[Fact]
	public void PlayButtonShowsPressedClicksThenGoesToThePickerFirstAndToTheAdLater()
	{
		ButtonsBehaviour button = Scenes.MenuButton("playButton", 0.5f, 0.5f, true);
		Engine.Frame();
		// Touch began swaps in the pressed texture and clicks at the effects volume but loads
		// nothing; the scene request comes only on touch ended.
		Play.Tap(button.guiTexture, TouchPhase.Began);
		Assert.Same(button.pressedEN, button.guiTexture.texture);
		Assert.Equal((button.audio, button.click, 0.6f), Engine.sounds[0]);
		Assert.Null(Engine.sceneRequested);
		Play.Tap(button.guiTexture, TouchPhase.Ended);
		Assert.Same(button.normalEN, button.guiTexture.texture);
		Assert.Equal("LevelLoader", Engine.sceneRequested);

		// With no reset in between, the second play button goes to the ad scene rather than the
		// picker.
		button = Scenes.MenuButton("playButton", 0.5f, 0.5f, true);
		Engine.Frame();
		Play.Press(button.guiTexture);
		Assert.Equal("Advertising", Engine.sceneRequested);
	}

	[Theory]
	[InlineData("advertisingBackButton", "LevelLoader", true)]
	[InlineData("optionsButton", "Options", true)]
	[InlineData("toTitleBackButton", "Title", true)]
	[InlineData("infoButton", "Credits", true)]
	[InlineData("levelsPauseButton", "Advertising", false)]
	[InlineData("menuPauseButton", "Title", false)]
	public void EachButtonActsByItsTag(string tag, string scene, bool keepsLock)
	{
		// Play is locked first. The two pause-menu buttons clear the lock as they leave, and the
		// other buttons keep it.
		GameInfo.Instance.spheroLock = true;
		ButtonsBehaviour button = Scenes.MenuButton(tag, 0.5f, 0.5f, true);
		Engine.Frame();
		Play.Press(button.guiTexture);
		Assert.Equal(scene, Engine.sceneRequested);
		Assert.Equal(keepsLock, GameInfo.Instance.spheroLock);
	}

	[Fact]
	public void HiddenButtonsAndTouchesElsewhereDoNothing()
	{
		ButtonsBehaviour hidden = Scenes.MenuButton("optionsButton", 0.5f, 0.5f, false);
		ButtonsBehaviour shown = Scenes.MenuButton("infoButton", 0.2f, 0.2f, true);
		Engine.Frame();
		Play.Press(hidden.guiTexture);
		// Presses on the hidden button and touches at (400, 300), away from both buttons, must
		// cause no sound, no scene change and no texture swap.
		Engine.Frame(0.02f, Play.At(400, 300, TouchPhase.Began));
		Engine.Frame(0.02f, Play.At(400, 300, TouchPhase.Ended));
		Assert.Empty(Engine.sounds);
		Assert.Null(Engine.sceneRequested);
		Assert.Same(shown.normalEN, shown.guiTexture.texture);
	}

	[Fact]
	public void SpanishPicksSpanishTexturesAndLabelsAndOtherLanguagesEnglish()
	{
		// Any language other than Spanish uses the English texture.
		Application.systemLanguage = SystemLanguage.French;
		ButtonsBehaviour french = Scenes.MenuButton("optionsButton", 0.5f, 0.5f, true);
		Engine.Frame();
		Assert.Same(french.normalEN, french.guiTexture.texture);

		// The reset starts the Spanish half from fresh state and fresh prefs.
		Play.Reset();
		Application.systemLanguage = SystemLanguage.Spanish;
		PlayerPrefs.SetInt("LastLevelWon", 1);
		PlayerPrefs.SetInt("Stars_L1", 2);
		ButtonsBehaviour spanish = Scenes.MenuButton("optionsButton", 0.5f, 0.5f, true);
		Options();
		LevelLoader picker = Scenes.LevelLoaderScene();
		picker.totalLevels = 3;
		Engine.Frame();
		Assert.Same(spanish.normalES, spanish.guiTexture.texture);
		// With level 1 won, levels 1 and 2 are open and level 3 is locked. A three-level game
		// fills the rest of the page with the to-be-continued label and blanks, and x 2 is the
		// saved star total.
		Assert.Equal(new[] { "Volúmen Música", "Volúmen Efectos", "Sensibilidad Movimiento", "",
		                     "Nivel 1 Estrellas 2", "Nivel 2 Estrellas 0", "Nivel 3 Bloqueado", "Continuará...", "", "",
		                     "<<", ">>", "x 2" }, Engine.controls);
	}

	[Fact]
	public void AdScreenShowsTheLoadedAdAsksForAnotherAndGoesToThePickerAfterWaitTime()
	{
		// The ad loaded here is shown on the first frame, and the ad screen then loads another, so
		// adReady is true again.
		StartAppWrapper.loadAd();
		AdLauncher launcher = Scenes.AdvertisingScene();
		Engine.Frame();
		Assert.Equal(1, StartAppWrapper.adsShown);
		Assert.True(StartAppWrapper.adReady);
		// Nothing loads after 2.9 s and the back button stays hidden. The wait ends between 2.9
		// and 3.1 s, when the picker is requested and the back button is shown.
		Engine.Frame(2.9f);
		Assert.Null(Engine.sceneRequested);
		Assert.False(launcher.backButton.enabled);
		Engine.Frame(0.2f);
		Assert.Equal("LevelLoader", Engine.sceneRequested);
		Assert.True(launcher.backButton.enabled);
	}

	[Fact]
	public void BackKeyShowsALoadedAdFirstAndQuitsWhenNoneIsLeft()
	{
		Scenes.TitleScene();
		Engine.Frame();
		// The first Escape release shows the ad that the title loaded and does not quit; the
		// second release, with no ad left, quits.
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(1, StartAppWrapper.adsShown);
		Assert.False(Engine.quit);
		Engine.KeyUp(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void LinksOpenOnTouchBeganOverTheirTextures()
	{
		GUITexture like = Scenes.Overlay("Like", "fbLike", 0.2f, 0.5f, 0.2f, 0.2f, true);
		GUITexture rate = Scenes.Overlay("Rate", "rate", 0.8f, 0.5f, 0.2f, 0.2f, true);
		GUITexture other = Scenes.Overlay("Other", "Untagged", 0.5f, 0.9f, 0.2f, 0.1f, true);
		foreach (GUITexture link in new[] { like, rate, other })
			link.gameObject.AddComponent<SimpleButtons>();
		Engine.Frame();
		// Only touch began counts. An ended touch on a link, a touch on the untagged texture and a
		// touch on empty space open nothing.
		Play.Tap(like, TouchPhase.Ended);
		Play.Tap(other, TouchPhase.Began);
		Engine.Frame(0.02f, Play.At(240, 20, TouchPhase.Began));
		Assert.Empty(Engine.urls);
		Play.Tap(like, TouchPhase.Began);
		Play.Tap(rate, TouchPhase.Began);
		// Each tagged link opens its own address, in the order of the touches.
		Assert.Equal(new[] { "https://social.example/gamepage", "http://store.example/apps/details?id=com.example.game" }, Engine.urls);
	}

	static Options Options()
	{
		GameObject o = new GameObject("Options");
		o.AddComponent<AudioSource>();
		Options options = o.AddComponent<Options>();
		// Options plays this clip when the effects slider changes.
		options.click = Scenes.Silence("click");
		return options;
	}

	[Fact]
	public void OptionsSlidersStartSavedFeedGameInfoClickOnEffectsAndAreSavedOnBack()
	{
		Options options = Options();
		ButtonsBehaviour back = Scenes.MenuButton("optionsBackButton", 0.1f, 0.9f, true);
		Engine.Frame();
		// English labels for the three sliders, followed by an empty fourth control.
		Assert.Equal(new[] { "Music Volume", "Sound Effects Volume", "Tilt Sensitivity", "" }, Engine.controls);
		// The first frame copies the saved preferences into GameInfo.
		Assert.Equal((0.4f, 0.6f, 15f), (GameInfo.Instance.musicVolume, GameInfo.Instance.sFxVolume, GameInfo.Instance.sensitivity));

		// Slider indices are 0 for music, 1 for effects and 2 for sensitivity. A music change sets
		// the options source volume at once, and neither music nor sensitivity plays a click.
		Engine.Slide(0, 0.7f);
		Engine.Frame();
		Engine.Slide(2, 50);
		Engine.Frame();
		Assert.Empty(Engine.sounds);
		Assert.Equal(0.7f, options.audio.volume);
		Engine.Slide(1, 0.9f);
		Engine.Frame();
		// The effects change clicks once at the new 0.9 volume; the extra frame adds no second
		// click.
		Engine.Frame();
		Assert.Equal((options.audio, options.click, 0.9f), Engine.sounds[0]);
		Assert.Single(Engine.sounds);

		// Back saves all three values and requests the title; a sensitivity slid to 50 is saved as
		// 30.
		Play.Press(back.guiTexture);
		Assert.Equal((0.7f, 0.9f, 30f), (PlayerPrefs.GetFloat("MusicVolume"), PlayerPrefs.GetFloat("SfxVolume"), PlayerPrefs.GetFloat("Sensitivity")));
		Assert.Equal("Title", Engine.sceneRequested);
	}

	[Fact]
	public void OptionsAndPickerAreasKeepTheirPlaceOnALargerScreen()
	{
		// On 960×640 the options area sits at 10% of the width and 16% of the height (96, 102.4).
		// The picker area keeps 40-pixel left and top margins.
		Screen.width = 960;
		Screen.height = 640;
		Options();
		Picker(0, 0, 20);
		Assert.Equal(96, Engine.areas[0].x, 3);
		Assert.Equal(102.4f, Engine.areas[0].y, 3);
		Assert.Equal(new Rect(40, 40, 880, 540), Engine.areas[1]);
	}

	static LevelLoader Picker(int won, int played, int totalLevels)
	{
		PlayerPrefs.SetInt("LastLevelWon", won);
		PlayerPrefs.SetInt("LastLevelPlayed", played);
		LevelLoader picker = Scenes.LevelLoaderScene();
		picker.totalLevels = totalLevels;
		Engine.Frame();
		return picker;
	}

	[Fact]
	public void PickerOpensThePageAfterTheLastWonShowsStarsAndLoadsOnlyOpenLevels()
	{
		for (int level = 1; level <= 7; level++)
			PlayerPrefs.SetInt("Stars_L" + level, level % 3);
		LevelLoader picker = Picker(7, 0, 20);
		// With level 7 last won, the six-level page starting at 7 opens; level 8 is open and
		// levels 9 onward are locked.
		Assert.Equal(new[] { "Level 7 Stars 1", "Level 8 Stars 0", "Level 9 Lock", "Level 10 Lock", "Level 11 Lock", "Level 12 Lock",
		                     "<<", ">>", "x 7" }, Engine.controls);

		// A locked level plays the block sound and loads nothing, while an open level clicks and
		// requests its stage scene.
		Engine.Click("Level 9 Lock");
		Engine.Frame();
		Assert.Null(Engine.sceneRequested);
		Assert.Equal((picker.audio, picker.block, 0.6f), Engine.sounds[0]);
		Engine.Click("Level 8 Stars 0");
		Engine.Frame();
		Assert.Equal("Stage8", Engine.sceneRequested);
		Assert.Equal((picker.audio, picker.click, 0.6f), Engine.sounds[1]);
	}

	[Fact]
	public void PickerOpensOnTheLastPlayedAndNeverPastTheLastPage()
	{
		// With both won and played at 12, the page starting at 13 opens.
		Picker(12, 12, 20);
		Assert.Equal("Level 13 Stars 0", Engine.controls[0]);

		Play.Reset();
		// A last-won level of 30 in a 20-level game is held to the last page, 19 to 20, followed
		// by the to-be-continued slot and blanks.
		Picker(30, 0, 20);
		Assert.Equal(new[] { "Level 19 Stars 0", "Level 20 Stars 0", "To be continued...", "", "", "" }, Engine.controls.GetRange(0, 6));
	}

	[Fact]
	public void PickerTurnsPagesAndBlocksAtBothEnds()
	{
		// Twelve levels make pages 1–6 and 7–12, plus a final page holding only the
		// to-be-continued label.
		LevelLoader picker = Picker(0, 0, 12);
		// << on the first page plays the block sound. A page turn shows a frame after its click,
		// which is why extra frames follow each turn.
		Engine.Click("<<");
		Engine.Frame();
		Assert.Equal((picker.audio, picker.block, 0.6f), Engine.sounds[0]);
		Engine.Click(">>");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal("Level 7 Lock", Engine.controls[0]);
		Engine.Click(">>");
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(new[] { "To be continued...", "", "", "", "", "" }, Engine.controls.GetRange(0, 6));
		// >> on the final page plays the second block sound.
		Engine.Click(">>");
		Engine.Frame();
		Assert.Equal(2, Engine.sounds.Count);
		Engine.Click("<<");
		Engine.Frame();
		Engine.Click("<<");
		Engine.Frame();
		Engine.Frame();
		// Two << clicks back to page one turn without any sound and load no scene.
		Assert.Equal("Level 1 Stars 0", Engine.controls[0]);
		Assert.Equal(2, Engine.sounds.Count);
		Assert.Null(Engine.sceneRequested);
	}
}
