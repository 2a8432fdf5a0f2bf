using UnityEngine;

/// <summary>
/// Loads a scene while shown, then changes to the page that goes with it.
/// </summary>
public class PageLoading : UIPage
{
	static string	m_nextPage;
	static string	m_sceneName;

	public static void Setup(string nextPage, string sceneName)
	{
		m_nextPage = nextPage;
		m_sceneName = sceneName;
	}

	public override void OnOpen()
	{
		MonoBehaviourSingleton<Game>.instance.LoadScene(m_sceneName);
	}

	/// <summary>
	/// UIManager stops updating pages while the change fades out, so the change is asked once.
	/// </summary>
	public override void OnUpdate()
	{
		if (!MonoBehaviourSingleton<Game>.instance.m_isSceneLoading)
			MonoBehaviourSingleton<UIManager>.instance.ChangePage(m_nextPage, true, true);
	}
}
