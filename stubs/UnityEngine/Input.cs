// Stand-in for Unity's Input: what the host set through Engine, with key presses per frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift, LeftControl, RightControl
	}

	public enum TouchPhase
	{
		Began, Moved, Stationary, Ended, Canceled
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> m_next = new HashSet<KeyCode>();
		static HashSet<KeyCode> m_held = new HashSet<KeyCode>();
		static HashSet<KeyCode> m_down = new HashSet<KeyCode>();
		// The host types keys only: no touches and no mouse button.
		static readonly Touch[] m_touches = new Touch[0];
		internal static Dictionary<string, float> m_axes = new Dictionary<string, float>();

		/// <summary>
		/// Never set, so always zero; Unity tracks the pointer.
		/// </summary>
		public static Vector3 mousePosition { get; }

		public static int touchCount
		{
			get
			{
				return m_touches.Length;
			}
		}

		public static Touch GetTouch(int index)
		{
			return m_touches[index];
		}

		public static bool GetKey(KeyCode key)
		{
			return m_held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return m_down.Contains(key);
		}

		/// <summary>
		/// An axis the host never set reads 0; Unity throws for an axis not defined in the input
		/// settings.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			float v;
			if (m_axes.TryGetValue(axisName, out v))
				return v;
			return 0f;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		internal static void Set(KeyCode key, bool held)
		{
			if (held)
				m_next.Add(key);
			else
				m_next.Remove(key);
		}

		internal static void NextFrame()
		{
			m_down = new HashSet<KeyCode>(m_next);
			m_down.ExceptWith(m_held);
			m_held = new HashSet<KeyCode>(m_next);
		}

		internal static void Reset()
		{
			m_next.Clear();
			m_held.Clear();
			m_down.Clear();
			m_axes.Clear();
		}
	}
}
