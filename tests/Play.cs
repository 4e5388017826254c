using System.Reflection;
using UnityEngine;
using Xunit;

// Engine state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh engine and game state with the example's scenes registered, and
/// touches GUI textures.
/// </summary>
static class Play
{
	public static void Reset()
	{
		Engine.Reset();
		typeof(GameInfo).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Scenes.Register();
	}

	public static Touch At(float x, float y, TouchPhase phase, int finger = 0)
	{
		return new Touch { position = new Vector2(x, y), phase = phase, fingerId = finger };
	}

	/// <summary>One frame with a touch at the centre of the texture's screen rect.</summary>
	public static void Tap(GUITexture texture, TouchPhase phase)
	{
		Vector3 position = texture.transform.position;
		Rect inset = texture.pixelInset;
		Engine.Frame(0.02f, At(position.x * Screen.width + inset.x + inset.width / 2,
		                       position.y * Screen.height + inset.y + inset.height / 2, phase));
	}

	/// <summary>Touch began and ended over the texture, in two frames.</summary>
	public static void Press(GUITexture texture)
	{
		Tap(texture, TouchPhase.Began);
		Tap(texture, TouchPhase.Ended);
	}
}
