// Stand-in for Unity's Transform: local pose under a parent; the world pose is the parent's composed with it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		Vector3 m_position;
		Vector3 m_scale = Vector3.one;
		Quaternion m_rotation = Quaternion.identity;

		internal Transform()
		{
		}

		public Transform parent
		{
			get
			{
				return m_parent;
			}
			set
			{
				SetParent(value);
			}
		}

		public Transform root
		{
			get
			{
				if (m_parent)
					return m_parent.root;
				return this;
			}
		}

		public Transform GetChild(int index)
		{
			return m_children[index];
		}

		public IEnumerator GetEnumerator()
		{
			return m_children.ToArray().GetEnumerator();
		}

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 p = position;
			Vector3 s = lossyScale;
			Quaternion r = rotation;
			gameObject.m_scene = root.gameObject.m_scene;
			m_parent?.m_children.Remove(this);
			m_parent = parent;
			parent?.m_children.Add(this);
			if (worldPositionStays)
			{
				Vector3 ps = parent ? parent.lossyScale : Vector3.one;
				position = p;
				rotation = r;
				m_scale = new Vector3(s.x / ps.x, s.y / ps.y, s.z / ps.z);
			}
			if (gameObject.activeInHierarchy)
				gameObject.AwakeTree();
		}

		public Vector3 localPosition
		{
			get
			{
				return m_position;
			}
			set
			{
				m_position = value;
			}
		}

		public Quaternion localRotation
		{
			get
			{
				return m_rotation;
			}
			set
			{
				m_rotation = value;
			}
		}

		public Vector3 localScale
		{
			get
			{
				return m_scale;
			}
			set
			{
				m_scale = value;
			}
		}

		public Vector3 lossyScale
		{
			get
			{
				if (m_parent)
					return Vector3.Scale(m_parent.lossyScale, m_scale);
				return m_scale;
			}
		}

		public Vector3 position
		{
			get
			{
				if (m_parent)
					return m_parent.TransformPoint(m_position);
				return m_position;
			}
			set
			{
				if (m_parent)
					m_position = m_parent.InverseTransformPoint(value);
				else
					m_position = value;
			}
		}

		public Quaternion rotation
		{
			get
			{
				if (m_parent)
					return m_parent.rotation * m_rotation;
				return m_rotation;
			}
			set
			{
				if (m_parent)
					m_rotation = Quaternion.Inverse(m_parent.rotation) * value;
				else
					m_rotation = value;
			}
		}

		public Vector3 eulerAngles
		{
			get
			{
				return rotation.eulerAngles;
			}
			set
			{
				rotation = Quaternion.Euler(value);
			}
		}

		public Vector3 localEulerAngles
		{
			get
			{
				return m_rotation.eulerAngles;
			}
			set
			{
				m_rotation = Quaternion.Euler(value);
			}
		}

		public Vector3 forward
		{
			get
			{
				return rotation * Vector3.forward;
			}
		}

		public Vector3 right
		{
			get
			{
				return rotation * Vector3.right;
			}
		}

		public Vector3 up
		{
			get
			{
				return rotation * Vector3.up;
			}
		}

		public void Rotate(Vector3 eulers)
		{
			m_rotation *= Quaternion.Euler(eulers);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			p = m_position + m_rotation * Vector3.Scale(m_scale, p);
			if (m_parent)
				return m_parent.TransformPoint(p);
			return p;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent)
				p = m_parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(m_rotation) * (p - m_position);
			return new Vector3(p.x / m_scale.x, p.y / m_scale.y, p.z / m_scale.z);
		}
	}
}
