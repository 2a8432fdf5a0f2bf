// Stand-in for Unity's GameObject: components, activity, tag, scene and SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal SceneData m_scene = SceneManager.m_building ?? SceneManager.m_active;
		bool m_active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.m_gameObject = this;
			m_components.Add(transform);
			Engine.m_objects.Add(this);
		}

		public Transform transform { get; }
		/// <summary>
		/// Any string is accepted; Unity throws when the tag is not defined in the tag manager.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public Scene scene
		{
			get
			{
				return new Scene(transform.root.gameObject.m_scene);
			}
		}

		public bool activeSelf
		{
			get
			{
				return m_active;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				return !m_destroyed && m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
			}
		}

		/// <summary>
		/// Only awakens components not yet awoken; Unity also sends OnEnable and OnDisable.
		/// </summary>
		public void SetActive(bool value)
		{
			m_active = value;
			if (activeInHierarchy)
				AwakeTree();
		}

		internal void AwakeTree()
		{
			foreach (Component c in m_components.ToArray())
				Engine.Awake(c);
			foreach (Transform child in transform.m_children.ToArray())
			{
				if (child.gameObject.activeInHierarchy)
					child.gameObject.AwakeTree();
			}
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.m_type) == null)
					AddComponent(r.m_type);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = this;
			m_components.Add(c);
			if (c is MonoBehaviour)
				Engine.m_behaviours.Add((MonoBehaviour)c);
			Engine.Awake(c);
			return c;
		}

		public T GetComponent<T>()
		{
			return m_components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type)
		{
			return m_components.Find(type.IsInstanceOfType);
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(found, includeInactive);
			return found.ToArray();
		}

		void Collect<T>(List<T> found, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			found.AddRange(m_components.OfType<T>());
			foreach (Transform child in transform.m_children)
				child.gameObject.Collect(found, includeInactive);
		}

		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in m_components.OfType<MonoBehaviour>().ToArray())
			{
				if (Engine.Find(b.GetType(), methodName) != null)
				{
					received = true;
					Engine.Call(b, methodName, value);
				}
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal override void DestroyNow()
		{
			foreach (Transform child in transform.m_children.ToArray())
				child.gameObject.DestroyNow();
			foreach (Component c in m_components)
				c.m_destroyed = true;
			transform.m_parent?.m_children.Remove(transform);
			m_destroyed = true;
		}
	}
}
