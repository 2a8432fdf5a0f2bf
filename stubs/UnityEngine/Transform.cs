// Stand-in for Unity's Transform: local pose under a parent; the world pose is the parent's composed with it.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new();
		Vector3 m_position, m_scale = Vector3.one;
		Quaternion m_rotation = Quaternion.identity;

		internal Transform()
		{
		}

		public Transform parent { get => m_parent; set => SetParent(value); }
		public Transform root => m_parent ? m_parent.root : this;
		public int childCount => m_children.Count;
		public Transform GetChild(int index) => m_children[index];
		public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			Vector3 p = position, s = lossyScale;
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

		public Vector3 localPosition { get => m_position; set => m_position = value; }
		public Quaternion localRotation { get => m_rotation; set => m_rotation = value; }
		public Vector3 localScale { get => m_scale; set => m_scale = value; }
		public Vector3 lossyScale => m_parent ? Vector3.Scale(m_parent.lossyScale, m_scale) : m_scale;
		public Vector3 position { get => m_parent ? m_parent.TransformPoint(m_position) : m_position; set => m_position = m_parent ? m_parent.InverseTransformPoint(value) : value; }
		public Quaternion rotation { get => m_parent ? m_parent.rotation * m_rotation : m_rotation; set => m_rotation = m_parent ? Quaternion.Inverse(m_parent.rotation) * value : value; }
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => m_rotation.eulerAngles; set => m_rotation = Quaternion.Euler(value); }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(Vector3 eulers) => m_rotation *= Quaternion.Euler(eulers);
		public void LookAt(Transform target) => LookAt(target.position);

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(d);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			p = m_position + m_rotation * Vector3.Scale(m_scale, p);
			return m_parent ? m_parent.TransformPoint(p) : p;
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
