// Stand-in for Unity's built-in components and assets (Camera, Collider, Rigidbody, Renderer, Material,
// AudioSource/AudioClip, ParticleSystem, Sprite, Texture2D) and WWW/WWWForm. No pixels or sound: state only.
// WWW sends every request to the game web server's stand-in: each URL's scheme and host are replaced by GAME_WEB_URL.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum ForceMode { Force, Impulse, VelocityChange, Acceleration }

	public class Camera : Behaviour
	{
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public float fieldOfView = 60f;
		public bool orthographic;
		public float orthographicSize = 5f;
		public Color backgroundColor;
		/// <summary>The first enabled camera tagged MainCamera.</summary>
		public static Camera main => Engine.objects.Where(g => g.activeInHierarchy && g.tag == "MainCamera")
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		/// <summary>The host's click point is already a world point (x, y): the ray starts there, looking forward.</summary>
		public Ray ScreenPointToRay(Vector3 p) => new Ray(new Vector3(p.x, p.y, transform.position.z), Vector3.forward);
		/// <summary>
		/// Returns the point unchanged, while Unity converts screen pixels through the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Vector3 WorldToScreenPoint(Vector3 p) => p;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public bool isTrigger;
	}
	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, isKinematic;
		public float mass = 1f;
		/// <summary>
		/// Velocity changes at once, and ForceMode.Acceleration is divided by mass here, while
		/// Unity applies forces at the physics step and ignores mass for Acceleration.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
			velocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force / (mode == ForceMode.Impulse ? mass : 1f) : force * Time.deltaTime / mass;
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
		/// <summary>
		/// Ignores the mode, unlike Unity.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += torque * Time.deltaTime / mass;
		internal void Integrate(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			transform.position += velocity * dt;
			if (angularVelocity.sqrMagnitude > 0) transform.rotation = Quaternion.Euler(angularVelocity * dt * Mathf.Rad2Deg) * transform.rotation;
		}
	}

	[Serializable]
	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { m_Name = source.m_Name; color = source.color; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		/// <summary>Disabling a renderer that was seen sends OnBecameInvisible to its object's scripts.</summary>
		public bool enabled
		{
			get => m_Enabled;
			set
			{
				if (m_Enabled && !value && gameObject.m_InScene && gameObject.activeInHierarchy)
					gameObject.SendMessage("OnBecameInvisible", null, SendMessageOptions.DontRequireReceiver);
				m_Enabled = value;
			}
		}
		[SerializeField] Material[] m_Materials = new Material[0];
		/// <summary>
		/// Each read gives fresh copies that the renderer does not keep, so editing them changes
		/// nothing, unlike Unity, whose copies replace the renderer's materials.
		/// </summary>
		public Material[] materials { get => m_Materials.Select(m => m == null ? null : new Material(m)).ToArray(); set => m_Materials = value.ToArray(); }
		public Material[] sharedMaterials { get => m_Materials; set => m_Materials = value; }
		/// <summary>
		/// Returns the shared first material uncopied, unlike Unity, which instantiates one for
		/// this renderer.
		/// </summary>
		public Material material { get => m_Materials.FirstOrDefault(); set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { public Sprite sprite; public Color color = Color.white; }

	/// <summary>A blank placeholder for missing art.</summary>
	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, m_Name = texture?.name ?? "" };
	}

	/// <summary>A clip with a name and a length; no sound.</summary>
	public class AudioClip : Object
	{
		public float length = 1f;
		public bool isReadyToPlay => true;
		public static AudioClip Create(string name, float length) => new AudioClip { m_Name = name, length = length };
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true, loop, mute;
		public float volume = 1f, pitch = 1f;
		internal float playingUntil = -1f;
		public AudioClip lastPlayed;
		public bool isPlaying => playingUntil > Time.time || (loop && playingUntil >= 0);
		public void Play() { lastPlayed = clip; playingUntil = clip == null ? -1f : Time.time + clip.length; }
		public void Stop() => playingUntil = -1f;
		/// <summary>
		/// Forgets the playback like Stop, while Unity keeps the position so UnPause can resume.
		/// </summary>
		public void Pause() => playingUntil = -1f;
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { lastPlayed = c; if (c != null) playingUntil = Math.Max(playingUntil, Time.time + c.length); }
	}

	public class ParticleSystem : Component
	{
		public int particleCount;
		public bool isPlaying;
		public void Emit(int count) => particleCount += count;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Clear() => particleCount = 0;
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>A real HTTP request, sent to the web server's stand-in at GAME_WEB_URL; path and form fields stay.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { PooledConnectionIdleTimeout = TimeSpan.FromSeconds(5) }) { Timeout = TimeSpan.FromSeconds(20) };
		readonly Task<byte[]> task;
		readonly int frame = Time.frameCount;
		public string url { get; }
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			string target = Redirect(url);
			task = form == null ? http.GetByteArrayAsync(target) : Post(target, form);
		}
		static async Task<byte[]> Post(string target, WWWForm form)
		{
			var r = await http.PostAsync(target, new FormUrlEncodedContent(form.fields));
			r.EnsureSuccessStatusCode();
			return await r.Content.ReadAsByteArrayAsync();
		}
		internal static string Redirect(string url)
		{
			string baseUrl = (Environment.GetEnvironmentVariable("GAME_WEB_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');
			var u = new Uri(url);
			return baseUrl + u.PathAndQuery;
		}
		/// <summary>As in Unity, a request never finishes in the frame it was made.</summary>
		public override bool keepWaiting => !task.IsCompleted || Time.frameCount == frame;
		public bool isDone => task.IsCompleted;
		public string error => task.IsFaulted ? task.Exception.InnerException.Message : task.IsCompleted ? null : null;
		public byte[] bytes => task.IsCompletedSuccessfully ? task.Result : new byte[0];
		public string text => System.Text.Encoding.UTF8.GetString(bytes);
		/// <summary>
		/// Only 0 or 1, where Unity reports download progress in between.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		/// <summary>A blank placeholder clip named after the file.</summary>
		public AudioClip GetAudioClip(bool threeD = false, bool stream = false) =>
			AudioClip.Create(System.IO.Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath), 1f);
		public AudioClip audioClip => GetAudioClip();
		/// <summary>
		/// Does nothing, while Unity's Dispose aborts an unfinished request.
		/// </summary>
		public void Dispose() { }
	}
}
