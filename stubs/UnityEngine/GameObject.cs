// Stand-in for the Unity engine (UnityEngine.dll): GameObject, its components, activation and messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool dontDestroyOnLoad;
		bool activeSelfFlag = true;

		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			if (register) UnityPlayer.Register(this);
		}

		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy { get { return activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (value == activeSelfFlag) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			if (was != activeInHierarchy) UnityPlayer.ActiveChanged(this, !was);
		}
		public void SetActiveRecursively(bool state)
		{
			SetActive(state);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}
		internal void Activate() { if (activeInHierarchy) UnityPlayer.ActiveChanged(this, true); }


		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			components.Add(c);
			if (activeInHierarchy) UnityPlayer.Awaken(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(UnityPlayer.FindType(className)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && c); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return components.Where(c => type.IsInstanceOfType(c) && c).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform.children) child.gameObject.Collect(type, includeInactive, found);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb && mb) received |= UnityPlayer.Call(mb, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			foreach (Component c in GetComponentsInChildren(typeof(MonoBehaviour)))
				UnityPlayer.Call((MonoBehaviour)c, methodName, parameter, true);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				string first = path.Split('/')[0];
				foreach (GameObject root in UnityPlayer.LiveObjects().Where(g => g.transform.parent == null && g.name == first && g.activeInHierarchy))
				{
					Transform t = path.Length == first.Length ? root.transform : root.transform.Find(path.Substring(first.Length + 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return UnityPlayer.LiveObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		// A copy of this object, its components and children (for Instantiate); the copy starts inactive.
		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name, false);
			map[this] = copy;
			map[transform] = copy.transform;
			copy.tag = tag;
			copy.layer = layer;
			copy.activeSelfFlag = activeSelfFlag;
			copy.transform.CopyLocal(transform);
			if (parent != null) copy.transform.SetParentRaw(parent);
			foreach (Component c in components)
			{
				if (c is Transform || !c) continue;
				Component cc = (Component)c.ShallowCopy();
				cc.Attach(copy);
				cc.ResetState();
				copy.components.Add(cc);
				map[c] = cc;
			}
			UnityPlayer.Register(copy);
			foreach (Transform child in transform.children) child.gameObject.CloneTree(copy.transform, map);
			return copy;
		}

		internal override void OnDestroyNow()
		{
			foreach (Transform child in transform.children.ToArray()) UnityPlayer.DestroyNow(child.gameObject);
			foreach (Component c in components.ToArray()) UnityPlayer.DestroyNow(c);
			transform.SetParentRaw(null);
			base.OnDestroyNow();
			UnityPlayer.Unregister(this);
		}
	}
}
