// Stand-in for Unity's engine: textures, sprites, text meshes, sound, animators and particles.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot argument is dropped here, whereas Unity keeps it as the sprite's pivot.
			return new Sprite { texture = texture, rect = rect, name = texture.name };
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public sealed class TextMesh : Component
	{
		public string text = "";
		public TextAnchor anchor;
		public int fontSize;
		public float characterSize = 1;
		public Color color = Color.white;
	}

	public sealed class AudioClip : Object { }

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;

		public void Play() { PlayOneShot(clip); }

		public void PlayOneShot(AudioClip clip, float volumeScale = 1)
		{
			if (clip != null)
				Host.Played.Add(clip.name);
		}

		// No sound is heard here, so there is nothing to stop.
		public void Stop() { }
	}

	public sealed class Animator : Behaviour
	{
		Dictionary<string, int> ints = new Dictionary<string, int>();

		public void SetInteger(string name, int value) { ints[name] = value; }
		public int GetInteger(string name) { int v; ints.TryGetValue(name, out v); return v; }
	}

	public sealed class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		/// <summary>
		/// The count only grows here; in Unity, emitted particles die after their lifetime and
		/// particleCount falls again.
		/// </summary>
		public void Emit(int count) { particleCount += count; }
	}
}
