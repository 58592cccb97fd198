// Stand-in for the Unity engine: renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfField = true, kept;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a tag that is not defined
		/// is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject gameObject => this;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelfField && (!transform.parent || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Unlike Unity, no OnEnable or OnDisable is sent. Besides setting the flag, the only
		/// effect is Awake for behaviours that are now active and were never woken.
		/// </summary>
		public void SetActive(bool value)
		{
			activeSelfField = value;
			foreach (MonoBehaviour b in Engine.behaviours.ToArray())
				Engine.Wake(b);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/', 2);
			foreach (GameObject g in Engine.objects)
				if (g.name == path[0] && g.activeInHierarchy)
				{
					Transform t = path.Length == 1 ? g.transform : g.transform.Find(path[1]);
					if (t && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
			return null;
		}
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		public bool CompareTag(string tag) => this.tag == tag;

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(Engine.TypeNamed(className));
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			Engine.Added(c);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => Named(c.GetType(), type));
		static bool Named(Type t, string name) => t != null && (t.Name == name || Named(t.BaseType, name));
		public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
		public Component GetComponentInChildren(Type type) => Tree().FirstOrDefault(type.IsInstanceOfType);
		public T[] GetComponentsInChildren<T>() where T : Component => Tree().OfType<T>().ToArray();
		IEnumerable<Component> Tree() => activeInHierarchy ? components.Concat(transform.children.SelectMany(t => t.gameObject.Tree())) : Enumerable.Empty<Component>();

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (c is MonoBehaviour b && b.enabled)
						received |= Engine.Call(b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Collider collider => GetComponent<Collider>();
		public Renderer renderer => GetComponent<Renderer>();
		public ParticleSystem particleSystem => GetComponent<ParticleSystem>();
		public Camera camera => GetComponent<Camera>();
		public GUITexture guiTexture => GetComponent<GUITexture>();
	}
}
