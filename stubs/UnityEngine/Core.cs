// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal Object CloneShallow()
		{
			return (Object)MemberwiseClone();
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Engine.Instantiate(original);
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			Object[] found = FindObjectsOfType(typeof(T), false);
			return found.Length > 0 ? (T)found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Engine.objects)
			{
				if (!includeInactive && !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c))
						found.Add(c);
				}
			}
			return found.ToArray();
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool _active = true;
		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; internal set; }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get { return _active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = new Transform();
			transform._gameObject = this;
			this.components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type type in components)
				AddComponent(type);
		}

		internal GameObject(string name, Transform transform)
		{
			this.name = name;
			this.transform = transform;
			transform._gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public void SetActive(bool value)
		{
			if (_active == value)
				return;
			Engine.ChangeActivity(this, () => _active = value);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
			{
				if (c is T t)
					return t;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
				return ReplaceTransform();
			if (type == typeof(Transform))
				return transform;

			Component component = (Component)Activator.CreateInstance(type, true);
			component._gameObject = this;
			// Unity's serializer leaves public arrays empty, never null.
			foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType.IsArray && field.GetValue(component) == null)
					field.SetValue(component, Array.CreateInstance(field.FieldType.GetElementType(), 0));
			}
			components.Add(component);
			if (component is Collider2D collider)
				Engine.colliders.Add(collider);
			if (!Engine.building && activeInHierarchy)
				Engine.Activate(component);
			return component;
		}

		RectTransform ReplaceTransform()
		{
			if (transform is RectTransform rect)
				return rect;
			RectTransform rectTransform = new RectTransform();
			rectTransform.CopyFrom(transform);
			rectTransform._gameObject = this;
			components[0] = rectTransform;
			transform = rectTransform;
			return rectTransform;
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectComponents(this, found);
			return found.ToArray();
		}

		static void CollectComponents<T>(GameObject go, List<T> found)
		{
			foreach (Component c in go.components)
			{
				if (c is T t)
					found.Add(t);
			}
			foreach (Transform child in go.transform.children)
			{
				if (child.gameObject.activeInHierarchy)
					CollectComponents(child.gameObject, found);
			}
		}

		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects)
			{
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get { return _gameObject; } }

		public Transform transform { get { return _gameObject.transform; } }

		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return _gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return _gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return _gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
					return;
				_enabled = value;
				Engine.EnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo method = Engine.FindMethod(GetType(), methodName);
			return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

	}
}
