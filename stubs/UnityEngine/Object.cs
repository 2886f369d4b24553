// Stand-in for the Unity engine: objects, components and the messages they receive, only as far as
// the game's scripts use them. It is not the engine; it lets the scripts run on this machine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object compares equal to null and is false.
		public static bool operator ==(Object a, Object b)
		{
			bool aGone = (object)a == null || a.destroyed, bGone = (object)b == null || b.destroyed;
			return aGone || bGone ? aGone == bGone : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public static Object FindObjectOfType(Type type)
		{
			return Engine.components.Find(c => type.IsInstanceOfType(c) && !c.destroyed && c.gameObject.activeInHierarchy);
		}

		public static Object Instantiate(Object original)
		{
			// This cast means only a GameObject can be copied here; Unity also accepts a
			// component, clones its whole object and returns the copy of that component.
			Transform from = ((GameObject)original).transform;
			return Instantiate(original, from.position, from.rotation);
		}

		// A deep copy of the object, its children and their components; references inside the
		// copied tree point at the copies.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy((GameObject)original, copies);
			foreach (KeyValuePair<Object, Object> pair in copies)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
					{
						foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						{
							object value = field.GetValue(pair.Key);
							Object mapped;
							if (value is Object && copies.TryGetValue((Object)value, out mapped))
								value = mapped;
							field.SetValue(pair.Value, value);
						}
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Wake(copy);
			return copy;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
		{
			// Unity names a clone after the original with "(Clone)" added; this stub keeps the
			// original name, so a copy is found by that name.
			var copy = new GameObject(original.name) { tag = original.tag };
			copy.active = original.active;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components)
			{
				if (!(c is Transform))
					copies[c] = copy.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, copies).transform.SetParent(copy.transform);
			return copy;
		}

		// Takes effect at the end of the frame, children included.
		public static void Destroy(Object obj)
		{
			Engine.doomed.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component ? ((Component)target).gameObject : (GameObject)target;
			go.kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool kept;
		/// <summary>
		/// A plain field takes any string; in Unity, setting a tag that is not defined throws.
		/// </summary>
		public string tag = "Untagged";

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = (Transform)Attach(new Transform());
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name)
		{
			// Unity also reads a name with "/" as a path through the hierarchy; this stub matches
			// the whole name only.
			return Engine.objects.Find(go => go.name == name && go.activeInHierarchy);
		}

		public void SetActive(bool value)
		{
			active = value;
			Engine.Wake(this);
		}

		internal Component Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		public Component AddComponent(Type componentType)
		{
			Component c = Attach((Component)Activator.CreateInstance(componentType, true));
			Engine.Wake(this);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T)
					return (T)(object)c;
			}
			return default(T);
		}

		// Components of active objects only, this one included.
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components)
			{
				if (c is T)
					found.Add((T)(object)c);
			}
			foreach (Transform child in transform.children)
				child.gameObject.Collect(found);
		}

		// To every script on the object; none while it is inactive.
		public void SendMessage(string methodName, object value = null)
		{
			if (!activeInHierarchy)
				return;
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour)
					Engine.Send(c, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		internal bool awake, started;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Renderer renderer { get { return owner.renderer; } }
		public GUIText guiText { get { return owner.guiText; } }
		public ParticleSystem particleSystem { get { return owner.GetComponent<ParticleSystem>(); } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Setting the parent keeps the world pose.
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParent(Transform value)
		{
			if ((object)parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if ((object)value != null)
				value.children.Add(this);
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.now + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Engine.now + time, repeat = repeatRate });
		}

		// Runs to its first yield now; yields null or WaitForSeconds.
		public void StartCoroutine(IEnumerator routine)
		{
			var timer = new Engine.Timer { owner = this, routine = routine };
			if (Engine.Step(timer))
				Engine.timers.Add(timer);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }
}
