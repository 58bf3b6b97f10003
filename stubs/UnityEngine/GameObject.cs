// Stand-in for UnityEngine.GameObject (Unity is not rebuilt here): name, tag, layer, active state,
// components by type (base classes and interfaces too), Find and FindGameObjectsWithTag over the scene.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		private string objectName;
		private Transform ownTransform;
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool inScene;
		internal bool keptOnLoad;
		// a blank placeholder stands for an object of the missing scene or art (design.md)
		internal bool placeholder;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			objectName = name;
			ownTransform = new Transform();
			Attach(ownTransform);
			this.inScene = inScene;
			if (inScene)
			{
				PlayerLoopHost.Register(this);
			}
		}

		public override string name
		{
			get { return objectName; }
			set
			{
				objectName = value;
				PlayerLoopHost.NameSeen(this);
			}
		}

		public Transform transform
		{
			get { return ownTransform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeInHierarchy
		{
			get
			{
				Transform p = ownTransform.parent;
				return activeSelfFlag && (ReferenceEquals(p, null) || p.gameObject.activeInHierarchy);
			}
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
			{
				return;
			}
			activeSelfFlag = value;
			if (value && activeInHierarchy)
			{
				PlayerLoopHost.AwakeTree(this);
			}
		}

		internal void Attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// also the host's way to add a game class that is not public
		public Component AddComponent(Type type)
		{
			Component c = Component.Create(type);
			Attach(c);
			// a TextMesh needs a MeshRenderer, which Unity adds with it
			if (c is TextMesh && ReferenceEquals(FindComponent(typeof(MeshRenderer)), null))
			{
				Attach(new MeshRenderer());
			}
			PlayerLoopHost.ComponentAdded(c);
			return c;
		}

		internal Component FindComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.destroyed)
				{
					return c;
				}
			}
			return null;
		}

		internal Component GetComponent(Type type)
		{
			Component c = FindComponent(type);
			if (ReferenceEquals(c, null) && placeholder && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				// Unity adds no bare Renderer or Collider: the blank one is the usual kind
				c = AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : (type == typeof(Collider) ? typeof(BoxCollider) : type));
				// a blank text is one space: an empty one has no size, and the game's label fitting
				// (ObjectNewLabel.getBestCharSize) grows the character size until the text overflows
				if (c is TextMesh)
				{
					((TextMesh)c).text = " ";
				}
			}
			return c;
		}

		public T GetComponent<T>()
		{
			object c = GetComponent(typeof(T));
			return c == null ? default(T) : (T)c;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
			{
				if (c is T && !c.destroyed)
				{
					found.Add((T)(object)c);
				}
			}
			return found.ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			CollectInChildren(this, found);
			return found.ToArray();
		}

		private static void CollectInChildren<T>(GameObject go, List<T> found)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			found.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children)
			{
				CollectInChildren(child.gameObject, found);
			}
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in PlayerLoopHost.SceneObjects())
			{
				if (go.objectName == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return PlayerLoopHost.PlaceholderForFind(name);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in PlayerLoopHost.SceneObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					found.Add(go);
				}
			}
			return found.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
