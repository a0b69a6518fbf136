// Stand-in for the Unity engine (UnityEngine.dll): plain data holders for what draws, simulates or plays.
// Nothing is drawn, simulated or heard; what the game sets is kept and read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		internal TextAsset(byte[] data) { this.data = data; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
	}

	public class ScriptableObject : Object
	{
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public Object Load(string name, Type type) { return Resources.Load(name, type); }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; properties = new Dictionary<string, object>(source.properties); }
		public Shader shader { get; set; }
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }
		public void SetVector(string propertyName, Vector4 value) { properties[propertyName] = value; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public class Renderer : Component
	{
		Material[] materialList = { new Material((Shader)null) };
		public bool enabled { get; set; } = true;
		public Material material { get { return materialList.Length > 0 ? materialList[0] : null; } set { materialList = new[] { value }; } }
		internal override void ResetState() { materialList = materialList.Select(m => m == null ? null : new Material(m)).ToArray(); }
	}
	public class MeshRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, Nothing = 4 }

	/// <summary>An orthographic or perspective camera on a 640x1136 screen; points map through its transform.</summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? FindObjectOfType<Camera>(); } }
		public float orthographicSize { get; set; } = 5f;
		public float depth { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 local = new Vector3((p.x - Screen.width / 2f) * UnitsPerPixel, (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
			return transform.TransformPoint(local);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			return new Vector3(local.x / UnitsPerPixel + Screen.width / 2f, local.y / UnitsPerPixel + Screen.height / 2f, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.forward); }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get { return clip.length; } }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
	}

	/// <summary>Clips play for their length in frame time (a clip lasts 1 s unless set); nothing is animated.</summary>
	public class Animation : Behaviour
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly Queue<string> queued = new Queue<string>();
		AnimationState playing;
		float endTime;
		public WrapMode wrapMode { get; set; }
		public AnimationClip clip { get; set; }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		AnimationState State(string name)
		{
			AnimationState s = this[name];
			if (s == null) { s = new AnimationState { clip = new AnimationClip { name = name }, name = name, wrapMode = wrapMode }; states.Add(s); }
			return s;
		}
		public bool isPlaying { get { Advance(); return playing != null; } }
		public bool Play() { return Play(clip != null ? clip.name : states.Count > 0 ? states[0].name : null); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			if (name == null) return false;
			queued.Clear();
			playing = State(name);
			playing.time = 0f;
			playing.enabled = true;
			WrapMode w = playing.wrapMode != WrapMode.Default ? playing.wrapMode : wrapMode;
			endTime = w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever ? float.MaxValue : Time.time + playing.length / Mathf.Max(Mathf.Abs(playing.speed), 1e-3f);
			return true;
		}
		public AnimationState PlayQueued(string name) { return PlayQueued(name, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string name, QueueMode queue)
		{
			if (queue == QueueMode.PlayNow || !isPlaying) Play(name); else queued.Enqueue(name);
			return State(name);
		}
		public void Stop() { playing = null; queued.Clear(); }
		public void Rewind() { if (playing != null) Play(playing.name); }
		void Advance()
		{
			while (playing != null && Time.time >= endTime)
			{
				playing.enabled = false;
				playing = null;
				if (queued.Count > 0) Play(queued.Dequeue());
			}
		}
	}


	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public float maxEnergy { get; set; }
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct { get; set; }
	}

	public class PhysicMaterial : Object
	{
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public PhysicMaterial material { get; set; }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size { get; set; } = Vector3.one;
	}
	public class MeshCollider : Collider
	{
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = default(RaycastHit); return false; }
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2 }
	public enum CollisionDetectionMode { ContinuousDynamic }

	/// <summary>Kept values only: no force moves anything, a body sleeps when told.</summary>
	public class Rigidbody : Component
	{
		bool sleeping;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { if (mode == ForceMode.VelocityChange) velocity += force; else if (mode == ForceMode.Impulse) velocity += force / mass; sleeping = false; }
		public void AddTorque(Vector3 torque) { sleeping = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { sleeping = false; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	/// <summary>No Java runs here: calls answer default values.</summary>
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
