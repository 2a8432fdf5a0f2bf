using UnityEngine;

public class CameraManager : MonoBehaviourSingleton<CameraManager>
{
	/// <summary>
	/// Puts the game camera at the pose of the active rotating camera, where there is one.
	/// </summary>
	public void OnUpdate()
	{
		Camera camera = MonoBehaviourSingleton<Game>.instance.m_gameCamera;
		if (!camera)
			return;
		foreach (RotatingCamera rig in FindObjectsOfType<RotatingCamera>())
		{
			if (rig.m_active)
			{
				camera.transform.position = rig.transform.position;
				camera.transform.rotation = rig.transform.rotation;
			}
		}
	}
}
