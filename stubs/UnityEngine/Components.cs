// Stand-in for the Unity engine: built-in components (renderers, text, camera, audio, colliders, rigidbodies) and assets.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		/// <summary>
		/// Unity's material getter hands this renderer its own copy of the shared material; in this
		/// stub material and sharedMaterial are one field, so nothing is copied.
		/// </summary>
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Mul(Size, transform.lossyScale)); } }
		internal virtual Vector3 Size { get { TextMesh t = GetComponent<TextMesh>(); return t == null ? Vector3.zero : t.Size; } }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		internal override Vector3 Size { get { return sprite == null ? Vector3.zero : (Vector3)sprite.size; } }
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] positions = new Vector3[0];
		public bool useWorldSpace = true;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1;
		public Font font;
		public FontStyle fontStyle;
		public Color color = Color.white;
		internal Vector3 Size
		{
			get
			{
				string[] lines = (text ?? "").Split('\n');
				return new Vector3(lines.Max(l => l.Length) * characterSize * 0.5f, lines.Length * characterSize);
			}
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		/// <summary>
		/// Unity's Camera.main needs the MainCamera tag; this stub takes the first enabled camera
		/// on any live object.
		/// </summary>
		public static Camera main { get { return Host.Live().SelectMany(g => g.components).OfType<Camera>().FirstOrDefault(c => c.enabled); } }
		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * HalfWidth, c.y + (p.y / Screen.height * 2 - 1) * orthographicSize, c.z + p.z);
		}
		internal const float farClipPlane = 1000;
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3(((w.x - c.x) / HalfWidth + 1) / 2 * Screen.width, ((w.y - c.y) / orthographicSize + 1) / 2 * Screen.height, w.z - c.z);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying { get; private set; }
		bool Ready(AudioClip c) { return c != null && enabled && gameObject.activeInHierarchy; }
		public void PlayOneShot(AudioClip c) { if (Ready(c) && !mute) Host.Print("♪ " + c.name); }
		public void Play()
		{
			if (!Ready(clip)) return;
			isPlaying = true;
			if (!mute) Host.Print("♪ " + clip.name);
		}
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class Collider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public bool isTrigger, enabled = true;
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Mul(size, transform.lossyScale)); } }
	}

	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;
		internal Bounds Box { get { return new Bounds(transform.position, Vector3.Mul(size, transform.lossyScale)); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Unity applies MovePosition in the next physics step; this stub sets the position at once
		/// and keeps z.
		/// </summary>
		public void MovePosition(Vector2 p) { transform.position = new Vector3(p.x, p.y, transform.position.z); }
	}

	public class Collision
	{
		public readonly Collider collider;
		internal Collision(Collider c) { collider = c; }
	}

	public class Sprite : Object
	{
		internal readonly Vector2 size;
		public Sprite(string name, float width = 1, float height = 1) { this.name = name; size = new Vector2(width, height); }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Material : Object { public Material(string name) { this.name = name; } }
	public class Font : Object
	{
		public readonly Material material;
		public Font(string name) { this.name = name; material = new Material(name); }
	}

	public class TextAsset : Object
	{
		readonly string text;
		internal TextAsset(string name, string text) { this.name = name; this.text = text; }
		public override string ToString() { return text; }
	}

	public enum FontStyle { Normal }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
