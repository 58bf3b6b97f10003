// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (Unity is not rebuilt here).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;
		internal bool enabledFlag = true;
		internal bool awoken;
		internal bool started;

		public GameObject gameObject
		{
			get { return owner; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public string tag
		{
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>();
		}

		internal static Component Create(Type type)
		{
			try
			{
				return (Component)Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return (Component)RuntimeHelpers.GetUninitializedObject(type);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled
		{
			get { return enabledFlag; }
			// Only the flag changes here; on an active object Unity also calls the script's
			// OnEnable or OnDisable when this value changes.
			set { enabledFlag = value; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
	}
}
