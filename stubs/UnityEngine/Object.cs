// Stand-in for UnityEngine.Object (Unity is not rebuilt here): a destroyed object compares equal to null;
// Destroy takes effect at the end of the frame; Instantiate deep-copies objects, children and components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		internal static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if (ReferenceEquals(other, null) || !ReferenceEquals(o, null))
			{
				return this == o;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj))
			{
				PlayerLoopHost.QueueDestroy(obj);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component)
			{
				go = ((Component)target).gameObject;
			}
			if (!IsNull(go))
			{
				go.transform.root.gameObject.keptOnLoad = true;
			}
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in PlayerLoopHost.SceneObjects())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					if (type.IsInstanceOfType(c) && !IsNull(c))
					{
						found.Add(c);
					}
				}
				if (type.IsInstanceOfType(go))
				{
					found.Add(go);
				}
			}
			// an array of the asked type, as Unity gives: callers cast it (as ObjectNewLabel[])
			Object[] typed = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(typed);
			return typed;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}

		private static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (ReferenceEquals(go, null) && ReferenceEquals(comp, null))
			{
				// An object that is neither a GameObject nor a Component is copied member by
				// member, so its reference fields are shared with the original; Unity copies such
				// an object's serialized data instead.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			if (ReferenceEquals(go, null))
			{
				go = comp.gameObject;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(go, null, map, go.name + "(Clone)");
			if (placed)
			{
				clone.transform.position = position;
				clone.transform.rotation = rotation;
			}
			foreach (KeyValuePair<Object, Object> pair in map)
			{
				if (pair.Key is Component && !(pair.Key is Transform))
				{
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
				}
			}
			PlayerLoopHost.ObjectsCreated(clone);
			return ReferenceEquals(comp, null) ? clone : (Object)map[comp];
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map, string name)
		{
			GameObject copy = new GameObject(name, true);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.placeholder = source.placeholder;
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			if (!ReferenceEquals(parent, null))
			{
				copy.transform.AttachTo(parent);
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
				{
					continue;
				}
				Component cc = Component.Create(c.GetType());
				cc.enabledFlag = c.enabledFlag;
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children)
			{
				CloneTree(child.gameObject, copy.transform, map, child.name);
			}
			return copy;
		}

		private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Component); t = t.BaseType)
			{
				// Every instance field declared between the component's type and Component is
				// copied, private and unserialized ones too, with only delegates skipped; Unity
				// copies only serialized fields into a clone and leaves the others as the copy's
				// constructor made them.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						continue;
					}
					object value = f.GetValue(from);
					object own = f.GetValue(to);
					f.SetValue(to, CopyValue(value, own, f.FieldType, map));
				}
			}
		}

		/// <summary>
		/// When the copy's constructor made no object for a field of a plain class type, the
		/// original's object is handed over and both components then share that one instance; Unity
		/// never shares such a plain object between a clone and its original.
		/// </summary>
		private static object CopyValue(object value, object own, Type type, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || type.IsValueType)
			{
				return value;
			}
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++)
				{
					object e = a.GetValue(i);
					if (e is Object)
					{
						a.SetValue(CopyValue(e, null, e.GetType(), map), i);
					}
				}
				return a;
			}
			if (value is IList && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in (IList)value)
				{
					list.Add(e is Object ? CopyValue(e, null, e.GetType(), map) : e);
				}
				return list;
			}
			// a plain object the component's constructor made stays the copy's own, as Unity keeps it
			return own != null ? own : value;
		}
	}
}
