// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): not the engine. Objects live in one scene; Player runs their lifecycle and frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		/// <summary>
		/// Deferred to the end of the frame, as Unity does.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Player.Destroy(obj);
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Texture2D texture in Texture2D.loaded)
			{
				if (texture is T) found.Add((T)(Object)texture);
			}
			foreach (GameObject go in Player.ActiveObjects())
			{
				foreach (Component component in go.components)
				{
					if (component is T) found.Add((T)(Object)component);
				}
			}
			return found.ToArray();
		}

		/// <summary>
		/// Deep copy of a GameObject hierarchy; references to objects inside the copied hierarchy are
		/// pointed at their copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject;
			// Only a GameObject can be copied here and anything else throws NotSupportedException,
			// where Unity also copies a component with its object, or an asset.
			if (source == null) throw new NotSupportedException("Instantiate copies GameObjects only");
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyHierarchy(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			copy.SetActive(source.activeSelf);
			return (T)(Object)copy;
		}

		private static GameObject CopyHierarchy(GameObject source, GameObject parent, Dictionary<Object, Object> map)
		{
			// Each copy keeps its source's name, where Unity adds "(Clone)" to the name of the top
			// copy.
			GameObject copy = new GameObject(source.name);
			copy.active = parent != null && source.activeSelf;
			if (parent != null) copy.transform.parent = parent.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component component in source.components)
			{
				if (component is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(component.GetType());
				copy.Attach(clone);
				map[component] = clone;
			}
			foreach (Transform child in source.transform.children)
			{
				CopyHierarchy(child.gameObject, copy, map);
			}
			return copy;
		}

		private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
			{
				// Every instance field is copied, private and non-serialized ones included, where
				// Unity copies only serialized fields.
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(source);
					Object reference = value as Object;
					Object mapped;
					if (reference != null && map.TryGetValue(reference, out mapped)) value = mapped;
					field.SetValue(copy, value);
				}
			}
			Behaviour behaviour = source as Behaviour;
			if (behaviour != null) ((Behaviour)copy).isEnabled = behaviour.isEnabled;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		private readonly Transform _transform;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			_transform = new Transform();
			Attach(_transform);
			Player.roots.Add(this);
		}

		public Transform transform
		{
			get { return _transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public bool activeInHierarchy
		{
			get { return active && !destroyed && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool wasActive = activeInHierarchy;
			active = value;
			Player.ActivationChanged(this, wasActive);
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(required.type) == null) AddComponent(required.type);
			}
			Component component = (Component)Activator.CreateInstance(type);
			Attach(component);
			if (activeInHierarchy && component is MonoBehaviour) Player.Awaken((MonoBehaviour)component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component)) return component;
			}
			return null;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		/// <summary>
		/// Self first, then the children depth first; inactive objects are passed over, as in Unity.
		/// </summary>
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component component in go.components)
			{
				if (component is T) found.Add((T)(object)component);
			}
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, found);
			}
		}

		/// <summary>
		/// Calls the named method, public or not, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component component in components.ToArray())
			{
				if (component is MonoBehaviour) Player.Call((MonoBehaviour)component, methodName, value);
			}
		}

		/// <summary>
		/// By name among active objects, or by path ("/UI Root/Camera/Screen") from a root.
		/// </summary>
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject root in Player.roots.ToArray())
				{
					if (root.name != parts[0] || !root.activeInHierarchy) continue;
					Transform found = root.transform;
					for (int i = 1; i < parts.Length && found != null; i++)
					{
						found = found.Find(parts[i]);
					}
					if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Player.ActiveObjects())
			{
				if (go.name == name) return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Transform : Component, IEnumerable
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		/// <summary>
		/// Plain fields, with no rotation and no world position, unlike Unity's Transform
		/// properties.
		/// </summary>
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return _parent; }
			set
			{
				bool wasActive = gameObject.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				else Player.roots.Remove(gameObject);
				_parent = value;
				if (_parent != null) _parent.children.Add(this);
				else Player.roots.Add(gameObject);
				Player.ActivationChanged(gameObject, wasActive);
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// A direct child by name, or a path of names joined by '/'; inactive children count too.
		/// </summary>
		public Transform Find(string path)
		{
			Transform found = this;
			foreach (string part in path.Split('/'))
			{
				found = found.children.Find(child => child.name == part);
				if (found == null) return null;
			}
			return found;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null && behaviour.awoken && gameObject.activeInHierarchy)
				{
					if (value) Player.Enable(behaviour);
					else Player.Disable(behaviour);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Player.StopCoroutines(this);
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal int frame;
		internal float until;
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
