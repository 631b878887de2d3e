// Stand-in for the Unity 4 engine's object model (not the engine): objects, components and the
// scene graph, with only the members the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) ? Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static Object Instantiate(Object original)
		{
			if (Dead(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			Object o = original is GameObject g ? g.Copy(null) : original.Copy();
			o.name = original.name + "(Clone)";
			return o;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			if (o is GameObject g)
			{
				g.transform.position = position;
				g.transform.rotation = rotation;
			}
			return o;
		}

		public static void Destroy(Object obj) { Frame.doomed.Add(obj); }
		public static void DestroyObject(Object obj) { Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			if (Dead(target))
				throw new ArgumentException("The Object you want to keep is null.");
			if (target is Component c) target = c.gameObject;
			if (target is GameObject g) g.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Frame.objects.Add(this);
		}

		public bool activeInHierarchy { get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// SetActive here only stores the flag, unlike Unity, whose SetActive also runs OnEnable or
		/// OnDisable on the object's scripts when their activity changes.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Frame.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		/// <summary>
		/// This stub also searches inactive children, unlike Unity, whose GetComponentsInChildren
		/// without includeInactive skips components on inactive objects.
		/// </summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage(string methodName, object value = null)
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				Frame.Send(m, methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that is not defined gives null here, unlike Unity, which throws for an
			// undefined tag.
			return Frame.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>Clones this object with its components and children, under parent.</summary>
		internal GameObject Copy(Transform parent)
		{
			GameObject g = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			g.components.Clear();
			foreach (Component c in components)
			{
				Component k = (Component)c.Copy();
				k.gameObject = g;
				g.components.Add(k);
			}
			g.transform = g.GetComponent<Transform>();
			g.transform.children = new List<Transform>();
			if (parent) g.transform.Attach(parent);
			else g.transform.parent = null;
			foreach (Transform t in transform.children)
				t.gameObject.Copy(g.transform);
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>())
			{
				m.started = false;
				Frame.Send(m, "Awake");
			}
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Light light { get { return gameObject.light; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// In this stub enabled is a plain field, so changing it runs nothing, unlike Unity's
		/// Behaviour.enabled property, which calls OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>Runs the routine to its first yield now; Frame resumes it later.</summary>
		public void StartCoroutine(IEnumerator routine) { Frame.Step(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Frame.Send(this, methodName)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Frame.invokes.Add(new Frame.Invoke { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = null;
				if (value) Attach(value);
				position = p;
				rotation = r;
			}
		}

		internal void Attach(Transform value)
		{
			parentTransform = value;
			value.children.Add(this);
		}

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public Vector3 position
		{
			// Position and rotation are composed here without any scale, because this Transform
			// has no localScale, unlike Unity, which scales local positions by the parents' scale.
			get { return parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform is null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Moves in local space.</summary>
		public void Translate(Vector3 translation) { position += rotation * translation; }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
