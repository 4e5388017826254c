// Stand-in for the Unity engine's built-in components and assets that the game's scripts use. Nothing
// is drawn or heard: sounds played are recorded in Engine.sounds for the host.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool mute;

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Engine.sounds.Add((this, clip, volumeScale));
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public int fontSize;
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		/// <summary>
		/// Whether the screen point lies in the texture's screen rect: its position times the screen
		/// size plus pixelInset, with its scale times the screen size added and centred on the position.
		/// </summary>
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 position = transform.position;
			float width = transform.localScale.x * Screen.width;
			float height = transform.localScale.y * Screen.height;
			Rect area = new Rect(position.x * Screen.width - width / 2 + pixelInset.x,
			                     position.y * Screen.height - height / 2 + pixelInset.y,
			                     width + pixelInset.width, height + pixelInset.height);
			return area.Contains(screenPosition);
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}
}
