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

		public int GetInstanceID() => m_id;

		public static void Destroy(Object obj)
		{
			if (obj)
				obj.DestroyNow();
		}

		internal virtual void DestroyNow() => m_destroyed = true;

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in Engine.m_objects.ToArray())
			{
				if (!go.activeInHierarchy)
					continue;
				if (go is T t)
					found.Add(t);
				found.AddRange(go.m_components.OfType<T>());
			}
			return found.ToArray();
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_destroyed, bNull = b is null || b.m_destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => o != null;
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => m_id;
		public override string ToString() => name;
	}
}
