/*
 * Builds level objects on stage one around its ball, advances frames with the engine double and
 * checks movement, sounds, effects and lives. Thing gives every object an AudioSource next to its
 * component, and assertions compare played sounds against that source. Effect tags a prefab
 * "effect" so that the copy a hazard spawns can be found by tag. The constructor saves an effects
 * volume of 0.6, which the sound assertions expect.
 */
using UnityEngine;
using Xunit;

/// <summary>Hazards, flame thrower, star, switch, platforms and mines on the example's stage.</summary>
public class LevelObjectTests
{
	readonly Stage stage;
	readonly GameObject ball;

	public LevelObjectTests()
	{
		Play.Reset();
		PlayerPrefs.SetFloat("SfxVolume", 0.6f);
		stage = Scenes.Stage1Scene();
		// The stage's own ball is the only object that hazards react to.
		ball = stage.settings.sphero;
	}

	/// <summary>A level object with its sound source.</summary>
	static T Thing<T>(Vector3 position) where T : Component, new()
	{
		GameObject o = new GameObject(typeof(T).Name);
		o.transform.position = position;
		o.AddComponent<AudioSource>();
		return o.AddComponent<T>();
	}

	static GameObject Effect(string name)
	{
		GameObject prefab = Scenes.Prefab(name);
		// The tagged prefab itself is not found by the tag lookup, as the empty check before
		// contact shows; only the spawned copy is.
		prefab.tag = "effect";
		return prefab;
	}

	/// <summary>
	/// delayed marks hazards whose loss arrives a second after contact; the flame sets playerLose
	/// at once.
	/// </summary>
	[Theory]
	[InlineData("BadCrocodile", true)]
	[InlineData("Water", true)]
	[InlineData("Mine", true)]
	[InlineData("Flame", false)]
	public void HazardsHideTheBallMakeTheirEffectAndCostALife(string kind, bool delayed)
	{
		Vector3 at = new Vector3(3, 0.5f, 3);
		Component hazard;
		switch (kind)
		{
			case "BadCrocodile":
				BadCrocodile crocodile = Thing<BadCrocodile>(at);
				crocodile.splash = Effect("Splash");
				hazard = crocodile;
				break;
			case "Water":
				Water water = Thing<Water>(at);
				water.splash = Effect("Splash");
				hazard = water;
				break;
			case "Mine":
				Mine mine = Thing<Mine>(at);
				mine.explosion = Effect("Explosion");
				hazard = mine;
				break;
			default:
				Flame flame = Thing<Flame>(at);
				flame.explosion = Effect("Explosion");
				hazard = flame;
				break;
		}
		Engine.Frame();
		// A collider that is not the ball must make no sound and spawn no effect.
		Engine.Collide(new GameObject("Crate"), hazard.gameObject);
		Assert.Empty(Engine.sounds);
		Assert.Empty(GameObject.FindGameObjectsWithTag("effect"));

		// Read before contact, because the mine moves itself when hit.
		Vector3 hazardAt = hazard.transform.position;
		Engine.Collide(ball, hazard.gameObject);
		Assert.False(ball.activeSelf);
		Assert.Equal(hazard.audio, Assert.Single(Engine.sounds).source);
		// The mine's explosion appears where the mine stood, while the other effects appear at the
		// ball.
		Assert.Equal(kind == "Mine" ? hazardAt : ball.transform.position, Assert.Single(GameObject.FindGameObjectsWithTag("effect")).transform.position);
		// Only the mine drops to y = -1; the others keep their height of 0.5.
		Assert.Equal(kind == "Mine" ? -1 : at.y, hazard.transform.position.y);
		Assert.Equal(!delayed, GameInfo.Instance.playerLose);
		if (delayed)
		{
			// Two half-second frames bracket the one-second delay: still false after 0.5 s, true
			// after 1.0 s.
			Engine.Frame(0.5f);
			Assert.False(GameInfo.Instance.playerLose);
			Engine.Frame(0.5f);
			Assert.True(GameInfo.Instance.playerLose);
		}
		// The following frame lets the stage controller handle the loss, bringing the ball back
		// and turning off the third life icon.
		Engine.Frame();
		Assert.True(ball.activeSelf);
		Assert.False(stage.settings.life3.enabled);
	}

	[Fact]
	public void WaterDriftsAlongXAndJumpsBack()
	{
		// Starting at 371.5, a quarter-second frame adds 0.25, so the drift is one unit per
		// second. Two more frames would reach 372.25, but x is 182, so it has jumped back.
		Water water = Thing<Water>(new Vector3(371.5f, 0, 0));
		Engine.Frame(0.25f);
		Assert.Equal(371.75f, water.transform.position.x);
		Engine.Frame(0.25f);
		Engine.Frame(0.25f);
		Assert.Equal(182, water.transform.position.x);
	}

	[Fact]
	public void FlameThrowerAlternatesFireAndOnlyActiveFireCostsALife()
	{
		// With fireTime 2, frames of 1, 1.1 and 2 seconds land in an on phase, an off phase and
		// another on phase; each switch to on plays one sound.
		FlameThrower thrower = Thing<FlameThrower>(Vector3.zero);
		thrower.fireTime = 2;
		thrower.fire = new GameObject("Fire").AddComponent<ParticleSystem>();
		thrower.flameCollider = Thing<Flame>(Vector3.zero).gameObject;
		thrower.flameCollider.GetComponent<Flame>().explosion = Scenes.Prefab("Explosion");
		Engine.Frame();
		Engine.Frame(1);
		Assert.True(thrower.flameCollider.activeSelf);
		Assert.Equal(100, thrower.fire.emissionRate);
		Assert.Single(Engine.sounds);

		Engine.Frame(1.1f);
		Assert.False(thrower.flameCollider.activeSelf);
		Assert.Equal(0, thrower.fire.emissionRate);
		// Touching the collider while it is inactive must not cost a life.
		Engine.Collide(ball, thrower.flameCollider);
		Assert.False(GameInfo.Instance.playerLose);

		Engine.Frame(2);
		Assert.True(thrower.flameCollider.activeSelf);
		Assert.Equal(2, Engine.sounds.Count);
		Engine.Collide(ball, thrower.flameCollider);
		Assert.True(GameInfo.Instance.playerLose);

		// After the level is completed, the thrower's sound is muted and two seconds later the
		// collider is inactive.
		GameInfo.Instance.levelCompleted = true;
		Engine.Frame();
		Assert.True(thrower.audio.mute);
		Engine.Frame(2);
		Assert.False(thrower.flameCollider.activeSelf);
	}

	[Fact]
	public void StarSpinsAndIsTakenOnceTouched()
	{
		Star star = stage.star.GetComponent<Star>();
		// starDust is the star's effect; tagging it lets the test find the copy spawned on pickup.
		star.starDust.tag = "effect";
		Engine.Frame(0.5f);
		Engine.Frame(0.5f);
		// For a rotation of θ about z, the quaternion has z = sin(θ/2) and w = cos(θ/2). Here θ/2
		// = 25°, so one second turns the star 50 degrees.
		Assert.Equal(Mathf.Sin(25 * Mathf.PI / 180), stage.star.transform.rotation.z, 4);
		Assert.Equal(Mathf.Cos(25 * Mathf.PI / 180), stage.star.transform.rotation.w, 4);

		Engine.Collide(ball, stage.star);
		Assert.Equal(1, GameInfo.Instance.stars);
		// The star sound plays through the star's own source at the saved effects volume of 0.6.
		Assert.Equal((star.audio, star.starSound, 0.6f), Assert.Single(Engine.sounds));
		// Star dust appears at the star's spot (2, 0.5, 0), and the star itself drops to y = -1.
		Assert.Equal(new Vector3(2, 0.5f, 0), Assert.Single(GameObject.FindGameObjectsWithTag("effect")).transform.position);
		Assert.Equal(new Vector3(2, -1, 0), stage.star.transform.position);
		// The count label updates a frame later, when the stage controller runs.
		Engine.Frame();
		Assert.Equal("x 1", stage.settings.starsCount.text);
	}

	[Fact]
	public void SwitchSinksAndStartsSwitchedPlatformsAndMines()
	{
		// Until the switch is hit, switched objects stay still even through a one-second frame.
		Switch button = Thing<Switch>(new Vector3(1, 0.5f, 1));
		Platform platform = Thing<Platform>(Vector3.zero);
		platform.switched = platform.eastWest = true;
		platform.target = 5;
		platform.displacementSpeed = 1;
		RollingMine mine = Thing<RollingMine>(Vector3.zero);
		mine.switched = mine.northSouth = true;
		mine.target = 5;
		mine.displacementSpeed = 1;
		Engine.Frame(1);
		Assert.Equal(Vector3.zero, platform.transform.position);
		Assert.Equal(Vector3.zero, mine.transform.position);

		Engine.Collide(ball, button.gameObject);
		// When touched, the switch sinks to y = -1.
		Assert.Equal(-1, button.transform.position.y);
		Engine.Frame(1);
		// At speed 1 for one second, the platform moves 1 along x (east-west) and the mine moves 1
		// along z (north-south).
		Assert.Equal(new Vector3(1, 0, 0), platform.transform.position);
		Assert.Equal(new Vector3(0, 0, 1), mine.transform.position);
	}

	[Theory]
	[InlineData(true, false, false)]
	[InlineData(false, true, false)]
	[InlineData(false, false, true)]
	public void PlatformShuttlesAlongItsAxis(bool northSouth, bool eastWest, bool upDown)
	{
		// axis selects the coordinate each flag moves: east-west is x, up-down is y and
		// north-south is z.
		Vector3 axis = new Vector3(eastWest ? 1 : 0, upDown ? 1 : 0, northSouth ? 1 : 0);
		Vector3 start = new Vector3(1, 2, 3);
		Platform platform = Thing<Platform>(start);
		platform.northSouth = northSouth;
		platform.eastWest = eastWest;
		platform.upDown = upDown;
		// target is an absolute coordinate on that axis, three units past the start.
		platform.target = (start.x * axis.x + start.y * axis.y + start.z * axis.z) + 3;
		platform.displacementSpeed = 2;
		// At speed 2 with one-second frames, each leg is clamped at its end: 0 to 2, stop at 3,
		// back to 1, stop at the start 0, then out to 2 again.
		foreach (float offset in new float[] { 2, 3, 1, 0, 2 })
		{
			Engine.Frame(1);
			Assert.Equal(start + axis * offset, platform.transform.position);
		}
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(false, -1)]
	public void RollingMineShuttlesAndSpinsWithItsTravel(bool northSouth, int sign)
	{
		RollingMine mine = Thing<RollingMine>(Vector3.zero);
		mine.northSouth = northSouth;
		mine.eastWest = !northSouth;
		mine.target = 3;
		mine.step = 90;
		mine.displacementSpeed = 2;
		Vector3 axis = northSouth ? new Vector3(0, 0, 1) : new Vector3(1, 0, 0);
		float[] offsets = { 2, 3, 1, 0 };
		float[] spins = { 90, 180, 270, 180 };
		for (int i = 0; i < offsets.Length; i++)
		{
			Engine.Frame(1);
			Quaternion q = mine.transform.rotation;
			Assert.Equal(axis * offsets[i], mine.transform.position);
			// The turn angle is recovered as 2·atan2(component, w). Travel along z turns the mine
			// about x with a positive sign, and travel along x turns it about z with a negative
			// sign, giving 90, 180, 270 and 180 degrees.
			Assert.Equal(sign * spins[i], 2 * System.Math.Atan2(northSouth ? q.x : q.z, q.w) * 180 / System.Math.PI, 3);
		}
	}

	[Fact]
	public void BigRollingMineSoundsOnlyWhileSwitchedAndStopsForGoodAtTheEnd()
	{
		BigRollingMine mine = Thing<BigRollingMine>(Vector3.zero);
		// The first frame takes the volume from the saved 0.6 and leaves the source muted but
		// enabled.
		Engine.Frame();
		Assert.Equal(0.6f, mine.audio.volume);
		Assert.True(mine.audio.mute && mine.audio.enabled);
		GameInfo.Instance.levelSwitch = true;
		Engine.Frame();
		Assert.False(mine.audio.mute);
		// Clearing the completed flag again does not bring the sound back; the source stays
		// disabled.
		GameInfo.Instance.levelCompleted = true;
		Engine.Frame();
		GameInfo.Instance.levelCompleted = false;
		Engine.Frame();
		Assert.False(mine.audio.enabled);
	}

	[Fact]
	public void FollowInPlaneMovesTowardThePlatformKeepingItsHeight()
	{
		FollowInPlane follower = Thing<FollowInPlane>(new Vector3(0, 5, 0));
		follower.platform = new GameObject("Platform");
		follower.platform.transform.position = new Vector3(3, 0, 4);
		follower.displacementSpeed = 2;
		Engine.Frame(1);
		// The platform is 5 units away in the plane (3 across, 4 deep). Speed 2 for one second
		// moves 2 units toward it: 2·3/5 = 1.2 and 2·4/5 = 1.6, with y kept at 5.
		Assert.Equal(1.2f, follower.transform.position.x, 4);
		Assert.Equal(1.6f, follower.transform.position.z, 4);
		Engine.Frame(2);
		// Two more seconds would overshoot the remaining 3 units, so the follower stops on the
		// platform's x and z.
		Assert.Equal(new Vector3(3, 5, 4), follower.transform.position);
	}
}
