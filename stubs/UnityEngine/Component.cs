// Stand-in for Unity's Component and Behaviour: parts of a GameObject, forwarding to it.

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awoken;

		public GameObject gameObject
		{
			get
			{
				return m_gameObject;
			}
		}

		public Transform transform
		{
			get
			{
				return m_gameObject.transform;
			}
		}

		public override string name
		{
			get
			{
				return m_gameObject.name;
			}
			set
			{
				m_gameObject.name = value;
			}
		}

		public string tag
		{
			get
			{
				return m_gameObject.tag;
			}
			set
			{
				m_gameObject.tag = value;
			}
		}

		public T GetComponent<T>()
		{
			return m_gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return m_gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return m_gameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			m_gameObject.SendMessage(methodName, value);
		}

		internal virtual void OnAwake()
		{
		}

		/// <summary>
		/// Destroying a Transform silently does nothing here; Unity refuses it too but logs an
		/// error.
		/// </summary>
		internal override void DestroyNow()
		{
			if (this is Transform)
				return;
			m_gameObject.m_components.Remove(this);
			m_destroyed = true;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled
		{
			get
			{
				return this && enabled && gameObject.activeInHierarchy;
			}
		}
	}
}
