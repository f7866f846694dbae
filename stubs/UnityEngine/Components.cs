// Stand-in for the Unity engine's built-in components and assets (Camera, Renderer, Material,
// Animation, AudioSource, ParticleSystem, TextMesh, Collider, CharacterController...), written from
// the game's calls. They keep their values; there is no renderer, sound device or physics engine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 480f;

		/// <summary>The camera tagged "MainCamera".</summary>
		public static Camera mainCamera
		{
			get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
		}
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture2D mainTexture;
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public readonly Dictionary<string, Vector2> textureScales = new Dictionary<string, Vector2>();
		public readonly Dictionary<string, Vector2> textureOffsets = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; name = "Material"; }
		public Material(Material source)
		{
			name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture;
			foreach (var kv in source.colors) colors[kv.Key] = kv.Value;
		}

		public void SetColor(string property, Color value) { colors[property] = value; if (property == "_Color") color = value; }
		public Color GetColor(string property) { Color c; return colors.TryGetValue(property, out c) ? c : color; }
		public void SetTextureScale(string property, Vector2 scale) { textureScales[property] = scale; }
		public void SetTextureOffset(string property, Vector2 offset) { textureOffsets[property] = offset; }
	}

	public static class RenderSettings
	{
		public static Material skybox;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[System.NonSerialized] bool own;

		/// <summary>As in the engine, the first read gives this renderer a material of its own.</summary>
		public Material material
		{
			get
			{
				if (!own) { sharedMaterial = sharedMaterial == null ? new Material((Shader)null) : new Material(sharedMaterial); own = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; own = true; }
		}
	}

	/// <summary>No clips are here: a clip plays for ClipLength seconds, then the next queued one.</summary>
	public class Animation : Behaviour
	{
		public const float ClipLength = 1f;
		public string clip;
		double end;
		List<string> queue = new List<string>();

		void Roll()
		{
			while (clip != null && Time.now >= end)
			{
				if (queue.Count == 0) { clip = null; return; }
				clip = queue[0]; queue.RemoveAt(0); end += ClipLength;
			}
		}

		public bool Play() { return Play(clip ?? "default"); }
		public bool Play(string name) { clip = name; end = Time.now + ClipLength; queue.Clear(); return true; }
		public void CrossFade(string name) { Play(name); }
		public void PlayQueued(string name) { Roll(); if (clip == null) Play(name); else queue.Add(name); }
		public void Stop() { clip = null; queue.Clear(); }
		public bool isPlaying { get { Roll(); return clip != null; } }
		public bool IsPlaying(string name) { Roll(); return clip == name; }
	}

	public class AudioClip : Object { }

	/// <summary>There is no sound device: nothing is heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public class ParticleSystem : Component
	{
		public float startSize = 1f;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	/// <summary>A circle in x and y: a trigger meets a CharacterController (see Engine.Triggers); a solid one stops its fall.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 20f;
		internal float Reach { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }
	}

	/// <summary>Passes through triggers; a move down stops on a solid (not trigger) collider it would overlap, as on the ground.</summary>
	public class CharacterController : Collider
	{
		[System.NonSerialized] bool grounded;
		public bool isGrounded { get { return grounded; } }

		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 to = transform.position + motion;
			grounded = motion.y < 0 && FindObjectsOfType<Collider>().Any(c => c.enabled && !c.isTrigger && !(c is CharacterController) && Overlaps(c, to));
			if (grounded) to.y = transform.position.y;
			transform.position = to;
			return grounded ? CollisionFlags.Below : CollisionFlags.None;
		}

		bool Overlaps(Collider c, Vector3 at)
		{
			Vector3 p = c.transform.position;
			float dx = at.x - p.x, dy = at.y - p.y, reach = Reach + c.Reach;
			return dx * dx + dy * dy < reach * reach;
		}
	}
}
