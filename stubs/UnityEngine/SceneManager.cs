// Stand-in for Unity's scene management: scenes are built in code by builders the host registers.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single, Additive
	}

	internal sealed class SceneData
	{
		public string name;
		public bool loaded = true;
	}

	public struct Scene
	{
		internal SceneData m_data;

		internal Scene(SceneData data)
		{
			m_data = data;
		}

		public string name
		{
			get
			{
				if (m_data == null)
					return null;
				return m_data.name;
			}
		}

		public bool isLoaded
		{
			get
			{
				return m_data != null && m_data.loaded;
			}
		}

		public static bool operator ==(Scene a, Scene b)
		{
			return a.m_data == b.m_data;
		}

		public static bool operator !=(Scene a, Scene b)
		{
			return a.m_data != b.m_data;
		}

		public override bool Equals(object o)
		{
			if (!(o is Scene))
				return false;
			return (Scene)o == this;
		}

		public override int GetHashCode()
		{
			if (m_data == null)
				return 0;
			return m_data.GetHashCode();
		}

		public GameObject[] GetRootGameObjects()
		{
			SceneData scene = m_data;
			return Engine.m_objects.FindAll(o => scene != null && o && o.transform.parent == null && o.m_scene == scene).ToArray();
		}
	}

	public static class SceneManager
	{
		internal static Dictionary<string, Action> m_builders = new Dictionary<string, Action>();
		internal static SceneData m_active, m_building;
		static List<SceneData> m_loaded = new List<SceneData>();

		public static int sceneCount
		{
			get
			{
				return m_loaded.Count;
			}
		}

		public static Scene GetSceneAt(int index)
		{
			return new Scene(m_loaded[index]);
		}

		public static Scene GetSceneByName(string name)
		{
			return new Scene(m_loaded.Find(s => s.name == name));
		}

		public static bool SetActiveScene(Scene scene)
		{
			if (!scene.isLoaded)
				return false;
			m_active = scene.m_data;
			return true;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
		{
			// The registered builder runs to the end inside this call, so the scene is built and
			// its components are awake before the operation is returned, unlike Unity, which loads
			// over later frames.
			if (Load(sceneName, mode))
				return new AsyncOperation();
			return null;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			SceneData scene = m_loaded.Find(s => s.name == sceneName);
			if (scene == null)
			{
				Debug.LogError("Scene to unload is invalid: " + sceneName);
				return null;
			}
			foreach (GameObject go in GetSceneByName(sceneName).GetRootGameObjects())
				Object.Destroy(go);
			// Here even the last loaded scene is unloaded, which Unity refuses with an error.
			scene.loaded = false;
			m_loaded.Remove(scene);
			if (m_active == scene)
				m_active = m_loaded.Count > 0 ? m_loaded[0] : null;
			return new AsyncOperation();
		}

		internal static bool Load(string name, LoadSceneMode mode)
		{
			Action build;
			if (!m_builders.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
				return false;
			}
			if (mode == LoadSceneMode.Single)
			{
				while (m_loaded.Count > 0)
					UnloadSceneAsync(m_loaded[0].name);
			}
			SceneData scene = new SceneData();
			scene.name = name;
			SceneData building = m_building;
			List<Component> pending = Engine.m_pending;
			List<Component> added = new List<Component>();
			m_loaded.Add(scene);
			m_building = scene;
			Engine.m_pending = added;
			try
			{
				build();
			}
			finally
			{
				m_building = building;
				Engine.m_pending = pending;
			}
			if (mode == LoadSceneMode.Single || m_active == null)
				m_active = scene;
			foreach (Component c in added)
				Engine.Awake(c);
			return true;
		}

		internal static void Reset()
		{
			m_builders.Clear();
			m_loaded.Clear();
			m_active = null;
			m_building = null;
		}
	}
}
