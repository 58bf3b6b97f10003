// Stand-in for UnityEngine.Transform and Space (Unity is not rebuilt here): a real hierarchy with
// local and world position, rotation and scale; a new parent keeps the world position.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space
	{
		World,
		Self,
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		public Transform root
		{
			get { return ReferenceEquals(parentTransform, null) ? this : parentTransform.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Vector3 position
		{
			get { return ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = ReferenceEquals(parentTransform, null) ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return ReferenceEquals(parentTransform, null) ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = ReferenceEquals(parentTransform, null) ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale
		{
			get { return ReferenceEquals(parentTransform, null) ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 forward
		{
			get { return rotation * Vector3.forward; }
		}

		public Vector3 right
		{
			get { return rotation * Vector3.right; }
		}

		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		/// <summary>
		/// TransformPoint and InverseTransformPoint are internal in this stub, unlike Unity, where
		/// both are public methods of Transform.
		/// </summary>
		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
			return ReferenceEquals(parentTransform, null) ? inParent : parentTransform.TransformPoint(inParent);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = ReferenceEquals(parentTransform, null) ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
		}

		private static float Divide(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		private void SetParent(Transform p)
		{
			if (ReferenceEquals(p, parentTransform))
			{
				return;
			}
			for (Transform t = p; !ReferenceEquals(t, null); t = t.parentTransform)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot make a transform its own descendant: " + name);
					return;
				}
			}
			bool wasActive = gameObject.activeInHierarchy;
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = lossyScale;
			if (!ReferenceEquals(parentTransform, null))
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = null;
			if (!ReferenceEquals(p, null))
			{
				AttachTo(p);
			}
			position = worldPosition;
			rotation = worldRotation;
			Vector3 ps = ReferenceEquals(p, null) ? Vector3.one : p.lossyScale;
			localScale = new Vector3(Divide(worldScale.x, ps.x), Divide(worldScale.y, ps.y), Divide(worldScale.z, ps.z));
			if (!wasActive && gameObject.activeInHierarchy)
			{
				PlayerLoopHost.AwakeTree(gameObject);
			}
		}

		internal void AttachTo(Transform p)
		{
			parentTransform = p;
			p.children.Add(this);
		}

		internal void DetachFromParent()
		{
			if (!ReferenceEquals(parentTransform, null))
			{
				parentTransform.children.Remove(this);
				parentTransform = null;
			}
		}

		public Transform GetChild(int index)
		{
			// For a GameObject whose placeholder flag is set, this stub appends blank placeholder
			// children until the index exists, as long as the index is below 1000. For example,
			// GetChild(2) on such an object with no children adds name+"Child0", "Child1" and
			// "Child2", then returns the third. Unity has no such step: an index outside the
			// current children always throws.
			while (gameObject.placeholder && index >= children.Count && index < 1000)
			{
				GameObject blank = new GameObject(name + "Child" + children.Count, gameObject.inScene);
				blank.placeholder = true;
				blank.transform.AttachTo(this);
				PlayerLoopHost.ObjectsCreated(blank);
			}
			if (index < 0 || index >= children.Count)
			{
				throw new UnityException("Transform child out of bounds");
			}
			return children[index];
		}

		public void DetachChildren()
		{
			foreach (Transform child in children.ToArray())
			{
				child.parent = null;
			}
		}

		public Transform Find(string n)
		{
			Transform current = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.name == part)
					{
						next = child;
						break;
					}
				}
				if (ReferenceEquals(next, null))
				{
					return null;
				}
				current = next;
			}
			return current;
		}

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * q;
			}
			else
			{
				rotation = q * rotation;
			}
		}

		public void Rotate(Vector3 eulers)
		{
			Rotate(eulers, Space.Self);
		}

		public void Rotate(float x, float y, float z, Space relativeTo)
		{
			Rotate(new Vector3(x, y, z), relativeTo);
		}

		public void Rotate(float x, float y, float z)
		{
			Rotate(new Vector3(x, y, z), Space.Self);
		}

		public void Translate(float x, float y, float z)
		{
			position = position + rotation * new Vector3(x, y, z);
		}

		public void LookAt(Transform target)
		{
			LookAt(target.position, Vector3.up);
		}

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 1e-10f)
			{
				rotation = Quaternion.LookRotation(dir, worldUp);
			}
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class UnityException : Exception
	{
		public UnityException(string message) : base(message)
		{
		}
	}
}
