// Stand-in for the Unity engine's assets and their players: audio, renderers, materials, shaders,
// textures, fonts, skins, text meshes, UI text and Resources. Missing art is a blank placeholder
// named after its asset; what would be heard is printed through Engine.Log.
using System.Collections.Generic;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
			Engine.Log(string.Format("Audio on {0} plays {1} at volume {2:F2}", name, clip == null ? "nothing" : clip.name, volume));
		}

		public void PlayDelayed(float delay) { Play(); }

		public void Pause() {
			isPlaying = false;
			Engine.Log("Audio on " + name + " paused");
		}

		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) {
			Engine.Log(string.Format("Clip played: {0} at volume {1:F2}", clip == null ? "nothing" : clip.name, volume));
		}
	}

	public class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader = Shader.Find("Standard");
		public readonly Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white }, { "_EmissionColor", Color.black } };

		public Color color { get { return colors["_Color"]; } set { colors["_Color"] = value; } }
		public void EnableKeyword(string keyword) { }
		public void SetColor(string property, Color value) { colors[property] = value; }
		public Color GetColor(string property) { return colors[property]; }
		public bool HasProperty(string property) { return colors.ContainsKey(property); }
	}

	public class Renderer : Component {
		public bool enabled = true;
		private Material shown;

		/// <summary>Never null: an object without art gets a blank material.</summary>
		public Material material {
			get { return shown ?? (shown = new Material { name = name }); }
			set { shown = value; }
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
		public void SetPixel(int x, int y, Color color) { }
		public void Apply() { }
	}

	public class Font : Object {
	}

	public class GUISkin : Object {
	}

	public class TextMesh : Component {
		public string text = string.Empty;
		public Color color = Color.black;
	}

	public static class Resources {
		private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>A blank material named after the asset, the same one for each load of a path.</summary>
		public static Object Load(string path) {
			if (!loaded.ContainsKey(path))
				loaded[path] = new Material { name = path.Substring(path.LastIndexOf('/') + 1) };
			return loaded[path];
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = string.Empty;
	}
}
