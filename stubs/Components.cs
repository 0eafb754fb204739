// A stand-in for the Unity engine (it is not the engine): cameras, colliders and ray casts,
// and what is drawn or heard kept as data (nothing is rendered or played).
using System.Collections.Generic;

namespace UnityEngine
{
	// Orthographic: orthographicSize is half the view's height in world units.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 p = transform.position;
			// This uses only the camera position and a fixed +z direction, and starts at the
			// camera's z; Unity applies the camera's rotation and starts at the near plane.
			return new Ray(new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z), new Vector3(0, 0, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 d = position - transform.position;
			return new Vector3(Screen.width / 2f + d.x / UnitsPerPixel, Screen.height / 2f + d.y / UnitsPerPixel, d.z);
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class Physics
	{
		// The nearest enabled box of an active object that the ray passes through within distance.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			float nearest = distance;
			foreach (BoxCollider box in Engine.Live<BoxCollider>()) {
				float near = 0, far = nearest;
				Vector3 centre = box.transform.position;
				for (int i = 0; i < 3 && near <= far; i++) {
					// Boxes here are axis-aligned around the transform position and take no scale,
					// rotation or centre offset, unlike Unity's BoxCollider.
					float min = centre[i] - box.size[i] / 2, max = centre[i] + box.size[i] / 2, o = ray.origin[i], d = ray.direction[i];
					if (d == 0) {
						if (o < min || o > max)
							far = -1;
						continue;
					}
					float t1 = (min - o) / d, t2 = (max - o) / d;
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far && (!hitInfo.collider || near < nearest)) {
					nearest = near;
					hitInfo.collider = box;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.collider;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		public Material material {
			// This hands back the shared material itself, so a change reaches every user; Unity
			// copies it on first access.
			get { return sharedMaterial ?? (sharedMaterial = new Material(null)); }
			set { sharedMaterial = value; }
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Bounds bounds {
			get {
				Vector3 scale = transform.localScale;
				return new Bounds { extents = sprite ? new Vector3(sprite.size.x * scale.x / 2, sprite.size.y * scale.y / 2, 0) : new Vector3() };
			}
		}
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public float startWidth, endWidth;
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
	}

	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Material(Shader shader) { this.shader = shader; }
	}

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	// A sprite's size in world units at scale 1.
	public class Sprite : Object
	{
		public Vector2 size;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission = true;
	}

	public class AnimationState
	{
		public string name;
		public static implicit operator bool(AnimationState state) { return state != null; }
	}

	public class Animation : Component
	{
		public List<string> clips = new List<string>();
		public string played;
		public AnimationState this[string name] { get { return clips.Contains(name) ? new AnimationState { name = name } : null; } }
		public void Play(string name) { played = name; }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	// A clip that does not loop stops playing after its length, in game time.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1, panLevel = 1;
		public bool loop, playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		bool playing;
		float playedAt;

		public bool isPlaying { get { return playing && clip && (loop || Time.time - playedAt < clip.length); } }
		public void Play() { playing = true; playedAt = Time.time; }
		public void Stop() { playing = false; }
		/// <summary>
		/// The body is empty: nothing plays, unlike Unity, which plays the clip once.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}
}
