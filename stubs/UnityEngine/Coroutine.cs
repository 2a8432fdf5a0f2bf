// Stand-in for Unity's coroutine types: YieldInstruction, WaitForSeconds, AsyncOperation and Coroutine.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;

		public WaitForSeconds(float seconds)
		{
			m_seconds = seconds;
		}
	}

	/// <summary>
	/// Yielding one resumes the coroutine on the next frame like any other value; Unity waits until
	/// the operation finishes.
	/// </summary>
	public class AsyncOperation : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_owner;
		internal bool m_done;
		IEnumerator m_routine;
		object m_wait;
		float m_until;
		int m_frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal void Tick()
		{
			if (m_done)
				return;
			if (!m_owner || !m_owner.gameObject.activeInHierarchy)
			{
				m_done = true;
				return;
			}
			Coroutine wait = m_wait as Coroutine;
			if (wait != null && !wait.m_done)
				return;
			if (Time.frameCount > m_frame && Time.time >= m_until)
				Next();
		}

		internal void Next()
		{
			try
			{
				if (!m_routine.MoveNext())
					m_done = true;
			}
			catch (Exception e)
			{
				m_done = true;
				Debug.LogError(e);
			}
			if (m_done)
				return;
			m_wait = m_routine.Current;
			m_frame = Time.frameCount;
			WaitForSeconds seconds = m_wait as WaitForSeconds;
			if (seconds != null)
				m_until = Time.time + seconds.m_seconds;
			else
				m_until = float.MinValue;
			IEnumerator nested = m_wait as IEnumerator;
			if (nested != null)
				m_wait = m_owner.StartCoroutine(nested);
		}
	}
}
