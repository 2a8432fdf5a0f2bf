// Stand-in for Unity's MonoBehaviour: script messages found by reflection, and coroutines.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;

		internal override void OnAwake()
		{
			Engine.Call(this, "Awake");
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Find(GetType(), methodName);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		/// <summary>
		/// Starts even on an inactive object; Unity refuses with an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine(this, routine);
			Engine.m_coroutines.Add(c);
			c.Next();
			return c;
		}
	}
}
