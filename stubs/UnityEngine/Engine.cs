// Stand-in for Unity's player loop: the host drives scenes, frames, input, pause and quit through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> m_objects = new List<GameObject>();
		internal static List<MonoBehaviour> m_behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> m_coroutines = new List<Coroutine>();
		internal static List<Component> m_pending;
		static Dictionary<(Type, string), MethodInfo> m_methods = new Dictionary<(Type, string), MethodInfo>();

		public static List<string> log = new List<string>();
		public static bool paused { get; private set; }
		public static bool quitRequested { get; internal set; }

		public static void Reset()
		{
			foreach (GameObject go in m_objects.ToArray())
				Object.Destroy(go);
			m_objects.Clear();
			m_behaviours.Clear();
			m_coroutines.Clear();
			m_pending = null;
			SceneManager.Reset();
			Time.time = 0f;
			Time.deltaTime = 0f;
			Time.frameCount = 0;
			Input.Reset();
			paused = false;
			quitRequested = false;
			log.Clear();
			Application.Reset();
			QualitySettings.Reset();
			RenderSettings.Reset();
		}

		public static void RegisterScene(string name, Action build)
		{
			SceneManager.m_builders[name] = build;
		}

		public static void LoadScene(string name)
		{
			SceneManager.Load(name, LoadSceneMode.Single);
		}

		public static void SetKey(KeyCode key, bool held)
		{
			Input.Set(key, held);
		}

		public static void SetAxis(string name, float value)
		{
			Input.m_axes[name] = value;
		}

		public static void Step(float deltaTime)
		{
			if (paused)
				return;
			Time.time += deltaTime;
			Time.deltaTime = deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			m_objects.RemoveAll(o => !o);
			m_behaviours.RemoveAll(b => !b);
			MonoBehaviour[] all = m_behaviours.ToArray();
			foreach (MonoBehaviour b in all)
			{
				if (!b.m_started && b.m_awoken && b.isActiveAndEnabled)
				{
					b.m_started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null)
						b.StartCoroutine(routine);
				}
			}
			// Only Start, Update and LateUpdate are sent each step; Unity's loop also sends
			// FixedUpdate, OnEnable, OnDisable, OnDestroy and more.
			Run(all, "Update");
			foreach (Coroutine c in m_coroutines.ToArray())
				c.Tick();
			m_coroutines.RemoveAll(c => c.m_done);
			Run(all, "LateUpdate");
		}

		static void Run(MonoBehaviour[] all, string method)
		{
			foreach (MonoBehaviour b in all)
			{
				if (b.m_started && b.isActiveAndEnabled)
					Call(b, method);
			}
		}

		public static void Pause(bool paused)
		{
			Engine.paused = paused;
			foreach (MonoBehaviour b in m_behaviours.ToArray())
			{
				if (b && b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationPause", paused);
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in m_behaviours.ToArray())
			{
				if (b)
					Call(b, "OnApplicationQuit");
			}
		}

		internal static void Awake(Component c)
		{
			if (m_pending != null)
				m_pending.Add(c);
			else if (!c.m_awoken && c && c.gameObject.activeInHierarchy)
			{
				c.m_awoken = true;
				c.OnAwake();
			}
		}

		internal static MethodInfo Find(Type type, string name)
		{
			MethodInfo found;
			if (m_methods.TryGetValue((type, name), out found))
				return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length <= 1)
						found = m;
				}
			}
			m_methods[(type, name)] = found;
			return found;
		}

		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null)
				return null;
			object[] args = null;
			if (m.GetParameters().Length > 0)
				args = new object[] { arg };
			try
			{
				return m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		internal static void Write(object message, bool error)
		{
			// Each line is also kept in log so the host can read it back; Unity's Debug.Log writes
			// to its console and log file instead.
			string line = message == null ? "Null" : message.ToString();
			log.Add(line);
			if (error)
				Console.Error.WriteLine(line);
			else
				Console.Out.WriteLine(line);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Set only by Step from the host's deltaTime; Unity measures real frame time and scales it
		/// by timeScale, which this stub lacks.
		/// </summary>
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
