// Stand-in for the Unity engine: the object tree (Object, GameObject, Component, Behaviour, MonoBehaviour, Transform).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object tree: GameObjects register with Host when built, Destroy only queues
	/// an object for Host, and the bool and == operators treat a destroyed object as null, as Unity
	/// does.
	/// </summary>
	public class Object
	{
		static int count;
		internal readonly int id = ++count;
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object o) { if (o) Host.destroyQueue.Add(o); }
		public static Object Instantiate(Object original) { return Host.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object c = Host.Clone(original);
			Transform t = c is GameObject g ? g.transform : ((Component)c).transform;
			t.position = position;
			t.rotation = rotation;
			return c;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = Host.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array a = Array.CreateInstance(type, found.Length);
			Array.Copy(found, a, found.Length);
			return (Object[])a;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true, asset;
		public readonly Transform transform = new Transform();
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Add(transform);
			Host.objects.Add(this);
		}
		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		internal bool Asset { get { return asset || transform.parent != null && transform.parent.gameObject.Asset; } }
		internal bool Live { get { return !destroyed && !Asset && activeInHierarchy; } }
		internal void Add(Component c) { c.gameObject = this; components.Add(c); }
		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform c in transform.children.ToList())
				foreach (GameObject g in c.gameObject.Tree(includeInactive)) yield return g;
		}
		internal IEnumerable<Component> InChildren(Type t, bool includeInactive) { return Tree(includeInactive).SelectMany(g => g.components).Where(t.IsInstanceOfType); }

		public static GameObject Find(string name) { return Host.Live().FirstOrDefault(g => g.name == name); }
		public void SetActive(bool value) { activeSelf = value; if (value) Host.Wake(this); }
		public T AddComponent<T>() where T : Component
		{
			T c = Activator.CreateInstance<T>();
			Add(c);
			if (c is TextMesh && GetComponent<Renderer>() == null) Add(new Renderer());
			Host.Wake(this);
			return c;
		}
		public Component GetComponent(Type t) { return components.FirstOrDefault(t.IsInstanceOfType); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T GetComponentInChildren<T>() { return (T)(object)InChildren(typeof(T), false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return InChildren(t, includeInactive).ToArray(); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent(Type t) { return gameObject.GetComponent(t); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public Component GetComponentInChildren(Type t) { return gameObject.InChildren(t, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal void Send(string message, params object[] args)
		{
			Type type = GetType();
			if (!messages.TryGetValue((type, message), out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == message && x.GetParameters().Length <= args.Length);
				messages[(type, message)] = m;
			}
			m?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public class Transform : Component
	{
		[NonSerialized] Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		/// <summary>
		/// Unlike Unity, where rotation is the world rotation made up from every parent, this value
		/// is stored as set and takes nothing from the parent.
		/// </summary>
		public Quaternion rotation { get; set; }

		internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Mul(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			// Unlike Unity, the world position ignores the parent's rotation: it is the parent's
			// position plus the local position scaled by the parent's lossyScale.
			get { return _parent == null ? localPosition : _parent.position + Vector3.Mul(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : Vector3.Div(value - _parent.position, _parent.lossyScale); }
		}
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				SetParent(value);
				localScale = value == null ? s : Vector3.Div(s, value.lossyScale);
				position = p;
				Host.Wake(gameObject);
			}
		}
		internal void SetParent(Transform p)
		{
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
		}
		public void Rotate(float x, float y, float z) { rotation = Quaternion.Euler(rotation.euler + new Vector3(x, y, z)); }
	}
}
