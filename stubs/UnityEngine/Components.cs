// Stand-in for the Unity engine: cameras, renderers, materials, sound and particles as plain state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main => Engine.SceneObjects()
			.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureScale = new Vector2(1, 1), mainTextureOffset;
		public Material() { }
		public Material(Material source)
		{
			name = source.name;
			mainTextureScale = source.mainTextureScale;
			mainTextureOffset = source.mainTextureOffset;
			colors = new Dictionary<string, Color>(source.colors);
		}
		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color c) ? c : new Color(1, 1, 1);
	}

	public class Renderer : Component
	{
		bool ownCopy;
		public bool enabled = true;
		public Material sharedMaterial = new Material();
		public bool isVisible => enabled && gameObject.activeInHierarchy;

		/// <summary>The renderer's own copy of its material, made at the first read.</summary>
		public Material material
		{
			get
			{
				if (!ownCopy) { sharedMaterial = new Material(sharedMaterial); ownCopy = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownCopy = false; }
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>The clip last played by PlayOneShot.</summary>
		public AudioClip lastOneShot { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) => lastOneShot = clip;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool Play() => isPlaying = true;
	}

	public class ParticleSystem : Component
	{
		float startTime;
		public float emissionRate = 10f, duration = 5f;
		public bool loop;
		/// <summary>Plays from activation for its duration, or while active if it loops.</summary>
		public bool isPlaying => gameObject.activeInHierarchy && (loop || Time.time - startTime < duration);
		internal override void OnActivated() => startTime = Time.time;
	}

	public class ParticleEmitter : Component { }
}
