// Stand-in for Unity's Animator: only its parameters, no animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		Dictionary<int, float> m_values = new Dictionary<int, float>();

		public static int StringToHash(string name)
		{
			int h = -2128831035;
			foreach (char c in name)
				h = (h ^ c) * 16777619;
			return h;
		}

		public float GetFloat(int id)
		{
			float v;
			if (m_values.TryGetValue(id, out v))
				return v;
			return 0f;
		}

		public void SetFloat(int id, float value)
		{
			m_values[id] = value;
		}

		public void SetFloat(int id, float value, float dampTime, float deltaTime)
		{
			if (dampTime > 0f)
				value += (GetFloat(id) - value) * MathF.Exp(-deltaTime / dampTime);
			SetFloat(id, value);
		}

		/// <summary>
		/// Stored as a float here; Unity keeps ints apart.
		/// </summary>
		public void SetInteger(int id, int value)
		{
			SetFloat(id, value);
		}

		public bool GetBool(string name)
		{
			return GetFloat(StringToHash(name)) != 0f;
		}

		public void SetBool(int id, bool value)
		{
			SetFloat(id, value ? 1f : 0f);
		}
	}
}
