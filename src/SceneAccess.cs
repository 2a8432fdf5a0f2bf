using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Finds objects by name in the loaded scenes, inactive ones too, and remembers them until Clear. A
/// miss is not remembered, so an object loaded later is still found.
/// </summary>
public class SceneAccess
{
	Dictionary<string, GameObject>	m_objects	= new Dictionary<string, GameObject>();

	public GameObject Find(string name)
	{
		GameObject found;
		if (m_objects.TryGetValue(name, out found))
			return found;
		for (int i = 0; i < SceneManager.sceneCount; i++)
		{
			foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
			{
				foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
				{
					if (t.name == name)
					{
						m_objects[name] = t.gameObject;
						return t.gameObject;
					}
				}
			}
		}
		return null;
	}

	public void Clear()
	{
		m_objects.Clear();
	}
}
