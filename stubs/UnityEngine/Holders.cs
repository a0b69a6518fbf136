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
		public byte[] bytes { get { return data; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class AssetBundle : Object
	{
		public Object mainAsset { get { return null; } }
		public Object Load(string name) { return null; }
		public Object Load(string name, Type type) { return Resources.Load(name, type); }
		public AssetBundleRequest LoadAsync(string name, Type type) { return new AssetBundleRequest { asset = Load(name, type), isDone = true, progress = 1f }; }
		public bool Contains(string name) { return false; }
		public Object[] LoadAll(Type type) { return new Object[0]; }
		public void Unload(bool unloadAllLoadedObjects) { }
	}
	public class AssetBundleRequest : AsyncOperation { public Object asset { get; internal set; } }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; }
	}
	public enum TextureWrapMode { Repeat, Clamp }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public void Apply() { }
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
		public Vector2 mainTextureScale { get; set; } = Vector2.one;
		public int renderQueue { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color c) { properties[propertyName] = c; }
		public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out object v) ? (Color)v : Color.white; }
		public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
		public void SetVector(string propertyName, Vector4 value) { properties[propertyName] = value; }
		public float GetFloat(string propertyName) { return properties.TryGetValue(propertyName, out object v) ? (float)v : 0f; }
		public void SetTexture(string propertyName, Texture t) { if (propertyName == "_MainTex") mainTexture = t; else properties[propertyName] = t; }
		public Texture GetTexture(string propertyName) { return propertyName == "_MainTex" ? mainTexture : properties.TryGetValue(propertyName, out object v) ? (Texture)v : null; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Color[] colors { get; set; } = new Color[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; colors = new Color[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		Material[] materialList = { new Material((Shader)null) };
		public bool enabled { get; set; } = true;
		public Material material { get { return materialList.Length > 0 ? materialList[0] : null; } set { materialList = new[] { value }; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return materialList; } set { materialList = value; } }
		public Material[] sharedMaterials { get { return materialList; } set { materialList = value; } }
		public int sortingOrder { get; set; }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		internal override void ResetState() { materialList = materialList.Select(m => m == null ? null : new Material(m)).ToArray(); }
	}
	public class MeshRenderer : Renderer { }

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	/// <summary>An orthographic or perspective camera on a 640x1136 screen; points map through its transform.</summary>
	public class Camera : Behaviour
	{
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera")) ?? FindObjectOfType<Camera>(); } }
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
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

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; internal set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float normalizedTime { get { return clip.length > 0 ? time / clip.length : 1f; } set { time = value * clip.length; } }
		public float length { get { return clip.length; } }
		public WrapMode wrapMode { get; set; }
		public bool enabled { get; set; }
	}

	/// <summary>Clips play for their length in frame time (a clip lasts 1 s unless set); nothing is animated.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> states = new List<AnimationState>();
		readonly Queue<string> queued = new Queue<string>();
		AnimationState playing;
		float endTime;
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;
		public AnimationClip clip { get; set; }
		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }
		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
		public void AddClip(AnimationClip c, string newName) { states.RemoveAll(s => s.name == newName); states.Add(new AnimationState { clip = c, name = newName, wrapMode = c.wrapMode }); }
		public AnimationClip GetClip(string name) { return this[name]?.clip; }
		AnimationState State(string name)
		{
			AnimationState s = this[name];
			if (s == null) { s = new AnimationState { clip = new AnimationClip { name = name }, name = name, wrapMode = wrapMode }; states.Add(s); }
			return s;
		}
		public bool isPlaying { get { Advance(); return playing != null; } }
		public bool IsPlaying(string name) { Advance(); return playing != null && playing.name == name; }
		public bool Play() { return Play(clip != null ? clip.name : states.Count > 0 ? states[0].name : null); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode) { return Play(); }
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
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void Stop() { playing = null; queued.Clear(); }
		public void Stop(string name) { if (playing != null && playing.name == name) Stop(); }
		public void Rewind() { if (playing != null) Play(playing.name); }
		public void Rewind(string name) { if (playing != null && playing.name == name) Play(name); }
		public void Sample() { }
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

	public class AudioClip : Object { public float length { get; set; } }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public bool isPlaying { get; private set; }
		public float time { get; set; }
		public void Play() { isPlaying = clip != null; }
		public void Play(ulong delay) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public bool enabled { get; set; } = true;
		public float minEmission { get; set; }
		public float maxEmission { get; set; }
		public int particleCount { get { return 0; } }
		public float minEnergy { get; set; }
		public float maxEnergy { get; set; }
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}

	public class ParticleAnimator : Component
	{
		public bool autodestruct { get; set; }
		public bool doesAnimateColor { get; set; }
		public Color[] colorAnimation { get; set; } = new Color[5];
	}

	public class PhysicMaterial : Object
	{
		public float bounciness { get; set; }
		public float dynamicFriction { get; set; }
		public float staticFriction { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		public PhysicMaterial material { get; set; }
		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
	}
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }
		public bool convex { get; set; }
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { hitInfo = default(RaycastHit); return false; }
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }

	/// <summary>Kept values only: no force moves anything, a body sleeps when told.</summary>
	public class Rigidbody : Component
	{
		bool sleeping;
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public bool freezeRotation { get; set; }
		public CollisionDetectionMode collisionDetectionMode { get; set; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode) { if (mode == ForceMode.VelocityChange) velocity += force; else if (mode == ForceMode.Impulse) velocity += force / mass; sleeping = false; }
		public void AddTorque(Vector3 torque) { sleeping = false; }
		public void AddTorque(Vector3 torque, ForceMode mode) { sleeping = false; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z)); }
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { sleeping = false; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
	}

	public struct Collision
	{
		public Collider collider { get; set; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = default(RaycastHit); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = default(RaycastHit); return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return new RaycastHit[0]; }
	}

	/// <summary>No Java runs here: calls answer default values.</summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string methodName, params object[] args) { }
		public T Call<T>(string methodName, params object[] args) { return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
		public T CallStatic<T>(string methodName, params object[] args) { return default(T); }
		public void CallStatic(string methodName, params object[] args) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
