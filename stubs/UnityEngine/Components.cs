// Stand-in for the Unity engine's built-in components: physics bodies and colliders, the animator
// (clip events given by the scene), particles, renderers, audio source and cameras. Nothing is
// simulated or drawn: these hold state and deliver what the scripts wait for.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		// Motion is not integrated: a force only changes the velocity.
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.VelocityChange || mode == ForceMode.Impulse) velocity += force;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}
	}

	public class Collision
	{
		public Collision(Collider other) { collider = other; }
		public Collider collider { get; private set; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		/// <summary>The other side's Rigidbody object when it has one, else the collider's object.</summary>
		public GameObject gameObject { get { return rigidbody ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		// The stand-in has no geometry: a ray hits nothing, and the scripts keep their values.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) { hit = default(RaycastHit); return false; }
	}

	[Serializable]
	public struct LayerMask
	{
		static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

		/// <summary>Each new name gets the next free layer number.</summary>
		public static int NameToLayer(string layerName)
		{
			int index = names.IndexOf(layerName);
			if (index >= 0) return index;
			names.Add(layerName);
			return names.Count - 1;
		}
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Count ? names[layer] : ""; }
		public static int GetMask(params string[] layerNames) { return layerNames.Aggregate(0, (m, n) => m | 1 << NameToLayer(n)); }
	}

	/// <summary>The clips are assets, so the scene gives each trigger its clip events: after the
	/// event's time (scaled, divided by speed) the function is sent to this object.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1f;
		public Dictionary<string, List<ClipEvent>> clipEvents = new Dictionary<string, List<ClipEvent>>();
		public List<string> triggers = new List<string>();

		public class ClipEvent
		{
			public float time;
			public string function;
			public string argument;
		}

		public void AddClipEvent(string trigger, float time, string function, string argument = null)
		{
			if (!clipEvents.ContainsKey(trigger)) clipEvents[trigger] = new List<ClipEvent>();
			clipEvents[trigger].Add(new ClipEvent { time = time, function = function, argument = argument });
		}

		public void SetTrigger(string name)
		{
			triggers.Add(name);
			if (!clipEvents.TryGetValue(name, out List<ClipEvent> events)) return;
			foreach (ClipEvent e in events)
				EngineHost.Schedule(this, "clip " + name, e.time / (speed > 0 ? speed : 1f), () =>
				{
					if (enabled && gameObject.activeInHierarchy)
						gameObject.SendMessage(e.function, e.argument, SendMessageOptions.DontRequireReceiver);
				});
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public int playCount;
		public void Play() { isPlaying = true; playCount++; }
		public void Stop() { isPlaying = false; }
	}

	public class Shader : Object
	{
		public Shader(string name) { this.name = name; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;
		public Color color = Color.white;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "Material" : shader.name; }
		public Material(Material source) { shader = source.shader; mainTexture = source.mainTexture; color = source.color; name = source.name + " (Instance)"; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial = new Material((Shader)null);
		[NonSerialized] Material instance;
		/// <summary>Reading it gives the renderer its own copy of the shared material.</summary>
		public Material material
		{
			get { return instance ?? (instance = new Material(sharedMaterial)); }
			set { instance = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		public float spatialBlend;
		public float pitch = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;
		/// <summary>The enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return EngineHost.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
			}
		}
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth = 24) { this.width = width; this.height = height; name = "RenderTexture"; }
	}

	/// <summary>A texture of blank pixels: the renderer is not rebuilt, so ReadPixels reads nothing.</summary>
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; name = "Texture2D"; }
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
		public void Apply() { }
		public byte[] EncodeToPNG() { return Png.Encode(width, height); }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}
}

namespace UnityEngine.UI
{
	public class Button : UnityEngine.Behaviour { }
}
