/*
 * Builds each scene's objects for the stub engine, with helpers stacked on one another: Overlay
 * makes a tagged GUITexture placed by its transform, and TouchScreen and MenuButton add behaviours
 * to that overlay. The scene builders then wire the fields of the game's scripts. Every new
 * GameObject joins Engine.objects, so a builder's objects belong to whatever scene is current when
 * it runs. Engine.Load clears the old scene before it calls a builder. Behaviours added here get
 * Awake and Start only in the next Engine.Frame.
 */
using UnityEngine;

/// <summary>
/// Builders of the scenes the example run passes through, wired as the game's scenes hold them, with
/// blank textures and silent clips in place of the art and sound.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These names must match the ones the game passes to Application.LoadLevel; for a name with no
	/// builder, Engine.Load logs an error and keeps the current scene.
	/// </summary>
	public static void Register()
	{
		Engine.Register("Title", () => TitleScene());
		Engine.Register("LevelLoader", () => LevelLoaderScene());
		Engine.Register("Stage1", () => Stage1Scene());
		Engine.Register("Advertising", () => AdvertisingScene());
	}

	public static Texture Blank(string name)
	{
		return new Texture { name = name };
	}

	/// <summary>
	/// Only the name is set, and that name is what Program prints for each recorded sound.
	/// </summary>
	public static AudioClip Silence(string name)
	{
		return new AudioClip { name = name };
	}

	/// <summary>A prefab: kept inactive, so that only its copies take part.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject prefab = new GameObject(name);
		// Engine skips inactive objects for messages, coroutines, collisions and
		// FindGameObjectsWithTag; copies made by Instantiate are new GameObjects and start active.
		prefab.SetActive(false);
		return prefab;
	}

	/// <summary>A GUITexture centred on a viewport point, sized as a share of the screen.</summary>
	public static GUITexture Overlay(string name, string tag, float x, float y, float width, float height, bool enabled)
	{
		GameObject o = new GameObject(name);
		o.tag = tag;
		// x and y are viewport fractions and the scale is a share of the screen, both multiplied
		// by the screen size in HitTest. For example, playButton at (0.5, 0.5) with scale (0.25,
		// 0.12) on 480x320 covers x 180 to 300 and y 140.8 to 179.2, so a touch at (240, 160) hits
		// it.
		o.transform.position = new Vector3(x, y, 0);
		o.transform.localScale = new Vector3(width, height, 1);
		GUITexture texture = o.AddComponent<GUITexture>();
		texture.texture = Blank(name);
		texture.enabled = enabled;
		return texture;
	}

	/// <summary>A hidden full-screen notice that acts by its tag when touched.</summary>
	public static GUITexture TouchScreen(string name, string tag)
	{
		GUITexture screen = Overlay(name, tag, 0.5f, 0.5f, 1, 1, false);
		screen.gameObject.AddComponent<ScreensBehaviour>();
		return screen;
	}

	/// <summary>A menu button with its click source and its English and Spanish textures.</summary>
	public static ButtonsBehaviour MenuButton(string tag, float x, float y, bool enabled)
	{
		GUITexture texture = Overlay(tag, tag, x, y, 0.25f, 0.12f, enabled);
		// The button's audio property looks for an AudioSource on this same object.
		texture.gameObject.AddComponent<AudioSource>();
		ButtonsBehaviour button = texture.gameObject.AddComponent<ButtonsBehaviour>();
		button.normalEN = Blank(tag + "EN");
		button.pressedEN = Blank(tag + "PressedEN");
		button.normalES = Blank(tag + "ES");
		button.pressedES = Blank(tag + "PressedES");
		button.click = Silence("click");
		return button;
	}

	public static Init TitleScene()
	{
		GameObject music = new GameObject("Music");
		music.AddComponent<AudioSource>();
		Init init = music.AddComponent<Init>();
		new GameObject("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
		MenuButton("playButton", 0.5f, 0.5f, true);
		return init;
	}

	public static LevelLoader LevelLoaderScene()
	{
		GameObject o = new GameObject("LevelLoader");
		o.AddComponent<AudioSource>();
		LevelLoader picker = o.AddComponent<LevelLoader>();
		picker.levelLoaderSkin = new GUISkin();
		picker.totalLevels = 20;
		picker.levelsPerPage = 6;
		picker.gridColumns = 2;
		picker.leftBorder = 20;
		picker.topBorder = 20;
		picker.levelsGridHeight = 220;
		picker.spacingGridPaging = 10;
		picker.pagingButtonsHeight = 40;
		picker.click = Silence("click");
		picker.block = Silence("block");
		return picker;
	}

	public static Stage Stage1Scene()
	{
		GameObject o = new GameObject("MainSettings");
		o.AddComponent<AudioSource>();
		MainSettings settings = o.AddComponent<MainSettings>();
		settings.level = 1;
		settings.sphero = new GameObject("Sphero");
		// Goal.OnCollisionEnter checks for this tag; without it, touching the goal completes
		// nothing.
		settings.sphero.tag = "sphero";
		// The sphero, star and goal sit at x 0, 2 and 4, but positions decide no contact here,
		// because collisions happen only through Engine.Collide.
		settings.sphero.transform.position = new Vector3(0, 0.5f, 0);
		settings.help = new GameObject("Help");
		settings.helpSC = new GameObject("HelpSC");

		// With zero position and zero scale, the hit area is exactly pixelInset, so touches from
		// 20 up to 100 on each axis hit the joystick.
		GUITexture stick = Overlay("Joystick", "joystick", 0, 0, 0, 0, false);
		stick.pixelInset = new Rect(20, 20, 80, 80);
		settings.joystick = stick.gameObject.AddComponent<Joystick>();

		// Both tags used for notices, continueScreen and toLevelLoaderScreen, start hidden.
		settings.instructionsEN = TouchScreen("InstructionsEN", "continueScreen");
		settings.instructionsES = TouchScreen("InstructionsES", "continueScreen");
		// The toll advice overlays have no ScreensBehaviour, so touching them triggers no tag
		// action.
		settings.tollAdviceEN = Overlay("TollAdviceEN", "Untagged", 0.5f, 0.5f, 1, 1, false);
		settings.tollAdviceES = Overlay("TollAdviceES", "Untagged", 0.5f, 0.5f, 1, 1, false);
		settings.winEN = TouchScreen("WinEN", "toLevelLoaderScreen");
		settings.winES = TouchScreen("WinES", "toLevelLoaderScreen");
		settings.twoLivesLeft = TouchScreen("TwoLivesLeft", "continueScreen");
		settings.oneLifeLeft = TouchScreen("OneLifeLeft", "continueScreen");
		settings.gameOverEN = TouchScreen("GameOverEN", "toLevelLoaderScreen");
		settings.gameOverES = TouchScreen("GameOverES", "toLevelLoaderScreen");
		settings.life1 = Overlay("Life1", "Untagged", 0.05f, 0.95f, 0.05f, 0.07f, true);
		settings.life2 = Overlay("Life2", "Untagged", 0.1f, 0.95f, 0.05f, 0.07f, true);
		settings.life3 = Overlay("Life3", "Untagged", 0.15f, 0.95f, 0.05f, 0.07f, true);

		// Unlike TouchScreen, this overlay starts visible and keeps its own tag.
		settings.spheroCam = Overlay("SpheroCam", "spheroCam", 0.92f, 0.9f, 0.1f, 0.12f, true);
		settings.spheroCam.gameObject.AddComponent<ScreensBehaviour>();
		settings.camOn = Blank("camOn");
		settings.camOff = Blank("camOff");

		settings.starsCount = new GameObject("StarsCount").AddComponent<GUIText>();
		settings.txtTollStars = new GameObject("TollStars").AddComponent<GUIText>();
		GameObject cam = new GameObject("Camera");
		// The camera sits 10 units up and 6 back from the sphero's start.
		cam.transform.position = new Vector3(0, 10, -6);
		settings.gameCam = cam.AddComponent<Camera>();

		// The star and the goal are not reachable through MainSettings, so Stage carries them for
		// the collisions.
		Stage stage = new Stage { settings = settings, star = new GameObject("Star"), goal = new GameObject("Goal") };
		stage.star.transform.position = new Vector3(2, 0.5f, 0);
		stage.star.AddComponent<AudioSource>();
		Star star = stage.star.AddComponent<Star>();
		// starDust is inactive, so only its Instantiate copies take part.
		star.starDust = Prefab("StarDust");
		star.starSound = Silence("star");
		stage.goal.transform.position = new Vector3(4, 0.5f, 0);
		stage.goal.AddComponent<Goal>();
		return stage;
	}

	public static AdLauncher AdvertisingScene()
	{
		AdLauncher launcher = new GameObject("AdLauncher").AddComponent<AdLauncher>();
		launcher.waitTime = 3;
		// The back button starts hidden, and guiTexture is the GUITexture on the button's own
		// object.
		launcher.backButton = MenuButton("advertisingBackButton", 0.15f, 0.9f, false).guiTexture;
		return launcher;
	}
}

/// <summary>What a test or the run needs to reach in a built stage.</summary>
public class Stage
{
	public MainSettings settings;
	public GameObject star;
	public GameObject goal;
}
