/*
 * Drives the title and first stage through the engine double, then checks the player prefs and
 * screens the game leaves behind. Play.Reset in the constructor gives each test empty engine and
 * game state.
 */
using UnityEngine;
using Xunit;

public class BuildTests
{
	public BuildTests()
	{
		Play.Reset();
	}

	[Fact]
	public void TitleFillsUnsetSettingsKeepsSavedOnesAndSetsTheMusicVolume()
	{
		// Only the effects volume is preset, so the title frame must supply the music and
		// sensitivity values while keeping 0.8.
		PlayerPrefs.SetFloat("SfxVolume", 0.8f);
		Init init = Scenes.TitleScene();
		Engine.Frame();
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.8f, PlayerPrefs.GetFloat("SfxVolume"));
		Assert.Equal(20f, PlayerPrefs.GetFloat("Sensitivity"));
		Assert.Equal(0.5f, init.audio.volume);
	}

	[Fact]
	public void WinningStage1ThroughTheGoalSavesProgressAndShowsTheWinScreen()
	{
		Stage stage = Scenes.Stage1Scene();
		Engine.Frame();
		Engine.Collide(stage.settings.sphero, stage.star);
		Engine.Collide(stage.settings.sphero, stage.goal);
		Engine.Frame();
		Assert.Equal(1, PlayerPrefs.GetInt("LastLevelWon"));
		Assert.Equal(1, PlayerPrefs.GetInt("LastLevelPlayed"));
		Assert.Equal(1, PlayerPrefs.GetInt("Stars_L1"));
		Assert.True(stage.settings.winEN.enabled);
	}
}
