/*
 * Coordinates the move between menus and gameplay. The start, quit and finish requests each hand a
 * target page and a scene name to PageLoading, then switch the UI to the loading page. LoadScene
 * drives the actual swap in a coroutine: it unloads the previous scene after its FX teardown,
 * loads the new scene additively, makes it active, opens any pending page, and then switches the
 * cameras back. m_isSceneLoading stays true from LoadScene until that coroutine finishes, and
 * m_sceneName holds the one loaded scene so the next swap knows what to unload.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Game : MonoBehaviourSingleton<Game>
{
	public const int PlayersCount = 1;
	public Camera m_gameCamera;
	public bool m_isSceneLoading;
	/// <summary>
	/// Name of the scene currently loaded additively. When it is empty, LoadSceneAsync skips the
	/// unload step.
	/// </summary>
	string m_sceneName = string.Empty;
	/// <summary>
	/// Scene requested by LoadScene. It is copied into m_sceneName only after the load completes.
	/// </summary>
	string m_loadingSceneName = string.Empty;
	/// <summary>
	/// Page opened by OnSceneLoadEnds after a load. When it is empty, no page change happens there.
	/// </summary>
	string m_nextPage = string.Empty;
    public SceneAccess m_sceneAccess = new SceneAccess();

	public void OnInit()
	{
        MonoBehaviourSingleton<Fade>.instance.SetFade(1f);
	}

	public void OnLateInit()
	{
		MonoBehaviourSingleton<AudioManager>.instance.PlayMusicAll(true);
		StartMain();
	}

	public void OnDone()
	{
		MonoBehaviourSingleton<Config>.instance.SaveConfig();
	}

	public void StartIntro()
	{
		MonoBehaviourSingleton<UIManager>.instance.ChangePage("PageLogo", true, true);
	}

	public void StartMain()
	{
		// PageLoading receives the target page and scene before the loading page is opened.
		PageLoading.Setup("PageMain", "Menu");
		MonoBehaviourSingleton<UIManager>.instance.ChangePage("PageLoading", true, false);
	}

	public void StartGame()
	{
		string sceneName = "Game";
		PageLoading.Setup("PageGame", sceneName);
		MonoBehaviourSingleton<UIManager>.instance.ChangePage("PageLoading", true, false);
	}

	public void QuitGameSession()
	{
		Debug.Log("Quit GameSession");
		// Closes the current page first, which FinishGameSession does not do.
		MonoBehaviourSingleton<UIManager>.instance.ClosePage();
		PageLoading.Setup("PageMain", "Menu");
		MonoBehaviourSingleton<UIManager>.instance.ChangePage("PageLoading", true, false);
	}

	public void FinishGameSession()
	{
		Debug.Log("Finish GameSession");
		PageLoading.Setup("PageMain", "Menu");
		MonoBehaviourSingleton<UIManager>.instance.ChangePage("PageLoading", true, false);
	}

	public void LoadScene(string sceneName)
	{
		m_isSceneLoading = true;
		m_loadingSceneName = sceneName;
		StartCoroutine("LoadSceneAsync");
	}

	IEnumerator LoadSceneAsync()
	{
		float time = Time.time;

		// MainCamera may be absent, hence the check. LoadingCamera is used unchecked and must be
		// found by m_sceneAccess.
		GameObject o = m_sceneAccess.Find("MainCamera");
		if (o) o.SetActive(false);
		m_gameCamera = null;

		o = m_sceneAccess.Find("LoadingCamera");
		// Turns on the loading camera's listener while the main camera is off, so an audio
		// listener remains active during the swap.
		o.GetComponent<AudioListener>().enabled = true;
		o.SetActive(true);

		if (m_sceneName != string.Empty)
		{
			// Clears m_sceneAccess and the FX parent before the unload starts, so neither keeps
			// pointing at objects of the departing scene.
			OnSceneUnloadBegins();
			AsyncOperation async = SceneManager.UnloadSceneAsync(m_sceneName);
			yield return async;

			Debug.Log("Scene " + m_sceneName + " unloaded.");
			m_sceneName = string.Empty;
		}

		if (m_loadingSceneName != string.Empty)
		{
			// Usa LoadSceneMode.Additive caso queira manter a scene antiga + a scene nova
			AsyncOperation async = SceneManager.LoadSceneAsync(m_loadingSceneName, LoadSceneMode.Additive);
			yield return async;

			// Set only after loading finishes, so m_sceneName stays empty for the whole load.
			m_sceneName = m_loadingSceneName;
			Debug.Log("Scene " + m_sceneName + " loaded.");

			// This is needed for scenes with audio listener and lighting
			Scene newScene = SceneManager.GetSceneByName(m_loadingSceneName);
			// Objects created with new GameObject afterwards land in the active scene. This is why
			// SetActiveScene must come before OnSceneLoadEnds creates the FX parent.
			SceneManager.SetActiveScene(newScene);
			OnSceneLoadEnds();
		}

		// MainCamera is looked up again because the newly loaded scene may bring its own. If none
		// is found, m_gameCamera stays null.
		m_sceneAccess.Find("LoadingCamera").SetActive(false);

		o = m_sceneAccess.Find("MainCamera");
		if (o)
		{
			o.SetActive(true);
			m_gameCamera = o.GetComponent<Camera>();
		}

		// Measured with Time.time, so the frames spent waiting are included. For example, a start
		// at 10.0 and an end at 12.35 logs "2.35".
		float loadingTime = Time.time - time;
		Debug.Log("scene loaded in " + loadingTime.ToString("0.##") + " sec.");

		m_isSceneLoading = false;
	}

	// Occurs before the scene is unloaded
	void OnSceneUnloadBegins()
	{
        m_sceneAccess.Clear();
		DoneSceneFX();
	}

	// Occurs after the scene has been loaded and all objects have been initialized
	void OnSceneLoadEnds()
	{
		InitSceneFX();
		if (m_nextPage != string.Empty)
		{
			MonoBehaviourSingleton<UIManager>.instance.ChangePage(m_nextPage, true, true);
		}
	}

	public void InitSceneFX()
	{
        // Created after the new scene was made active, so it belongs to that scene and is
        // destroyed with it. DoneSceneFX drops the reference first.
        GameObject fxParent = new GameObject();
        fxParent.name = "FX";
        MonoBehaviourSingleton<FXManager>.instance.m_fxParent = fxParent.transform;
	}

	public void DoneSceneFX()
	{
		MonoBehaviourSingleton<FXManager>.instance.m_fxParent = null;
		MonoBehaviourSingleton<AudioManager>.instance.StopAllVoices();
	}

	#region UI CALLBACKS

	public void OnVisitWebsite()
	{
		Application.OpenURL("http://www.studio-site.example");
	}

	#endregion

	#region UPDATE

	void LateUpdate()
	{
	}

	#endregion

	#region DEBUG MENU

	void OnDebugMenu()
	{
		if (DebugMenu.Group("GAME"))
		{
		}
	}
	#endregion
}
