using UnityEngine;

/// <summary>
/// Holds the parent of the effects spawned in the loaded scene; Game sets it when a scene is loaded
/// and drops it before the scene goes.
/// </summary>
public class FXManager : MonoBehaviourSingleton<FXManager>
{
	[System.NonSerialized]
	public Transform	m_fxParent;

	public void OnInit()
	{
		m_fxParent = null;
	}
}
