// Plain stand-in for the Unity engine: objects, components and the messages they get.
// No renderer and no real physics; Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Objects, game objects, components and transforms, kept in Engine's lists, where a destroyed
	/// object stays in memory but tests as null. Instantiate clones a whole hierarchy inside
	/// Engine.Build, so each copied behaviour gets Awake only after all copies exist and their
	/// fields point at the copies.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get => objectName; set => objectName = value; }

		// Destroyed objects count as null, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original) where T : Object => Copy(original, t => { });
		/// <summary>
		/// Only the parent's position offsets the copy; the parent's rotation is not applied,
		/// unlike Unity.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object => Copy(original, t =>
		{
			t.position = parent.position + t.position;
			t.parent = parent;
		});
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Copy(original, t =>
		{
			t.position = position;
			t.rotation = rotation;
		});

		public static void Destroy(Object o) => Engine.doomed.Add(o);
		/// <summary>
		/// A component throws here on the cast, while Unity accepts one and keeps its game object.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) => ((GameObject)o).keep = true;

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();

		// Copies the whole hierarchy, then points references into the original's hierarchy at the copies.
		static T Copy<T>(T original, Action<Transform> place) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<Object, Object>();
			Engine.Build(() =>
			{
				GameObject copy = Clone(source, map);
				copy.name = source.name + "(Clone)";
				place(copy.transform);
				foreach (var pair in map)
				{
					if (!(pair.Key is Component) || pair.Key is Transform)
						continue;
					for (Type t = pair.Key.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
						foreach (var f in t.GetFields(Engine.Declared))
						{
							object v = f.GetValue(pair.Key);
							if (v is Object o && map.TryGetValue(o, out Object mapped))
								v = mapped;
							f.SetValue(pair.Value, v);
						}
				}
			});
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.SetActive(source.activeSelf);
			copy.transform.position = source.transform.position;
			copy.transform.rotation = source.transform.rotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Where(c => !(c is Transform)))
				map[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (var child in source.transform.children)
				Clone(child.gameObject, map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool prefab, keep;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Sends no OnEnable or OnDisable, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new() => Attach(new T());

		internal T Attach<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && !prefab)
				Engine.Wake(b);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		// Itself first, then its parents.
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		readonly List<Invocation> invokes = new List<Invocation>();

		class Invocation
		{
			public string method;
			public float next, repeat;
		}

		public static void print(object message) => Debug.Log(message);

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			invokes.Add(new Invocation { method = methodName, next = Engine.time + time, repeat = repeatRate });

		public void CancelInvoke() => invokes.Clear();

		internal void RunInvokes()
		{
			foreach (var i in invokes.ToArray())
				if (Engine.time >= i.next - 0.001f)
				{
					i.next += i.repeat;
					Engine.Send(this, i.method);
				}
		}
	}

	public class Transform : Component
	{
		Vector3 worldPosition;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain field: changing it neither turns nor moves the children, unlike Unity.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		// Children keep their offset when the parent moves.
		public Vector3 position
		{
			get => worldPosition;
			set
			{
				Vector3 delta = value - worldPosition;
				worldPosition = value;
				foreach (var c in children)
					c.position += delta;
			}
		}

		public Quaternion localRotation
		{
			get => parent ? Quaternion.Inverse(parent.rotation) * rotation : rotation;
			set => rotation = parent ? parent.rotation * value : value;
		}

		// Setting the parent keeps the world position.
		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
	}
}
