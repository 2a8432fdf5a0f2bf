// Stand-in for Unity's Object: a destroyed object compares equal to null and converts to false.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int m_nextID;

		readonly int m_id = ++m_nextID;
		internal bool m_destroyed;

		public virtual string name { get; set; } = "";

		public int GetInstanceID()
		{
			return m_id;
		}

		/// <summary>
		/// Takes effect at once; Unity destroys at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		internal virtual void DestroyNow()
		{
			m_destroyed = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.m_objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				if (go is T)
					found.Add(go as T);
				found.AddRange(go.m_components.OfType<T>());
			}
			return found.ToArray();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.m_destroyed;
			bool bNull = ReferenceEquals(b, null) || b.m_destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return m_id;
		}

		public override string ToString()
		{
			// Just the name; Unity appends the type in parentheses.
			return name;
		}
	}
}
