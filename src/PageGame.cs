using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The page shown while a game session runs; opening it starts the session's first evening.
/// </summary>
public class PageGame : UIPage
{
	public static PageGame	instance;

	public Text				m_text;

	void Awake()
	{
		instance = this;
	}

	public override void OnOpen()
	{
		MonoBehaviourSingleton<GameEvening>.instance.OnStart();
	}

	public void ShowText(string text)
	{
		m_text.text = text;
		m_text.enabled = true;
	}

	public void HideText()
	{
		m_text.enabled = false;
	}

	public void EnableNavigatorAction(int index, bool enabled)
	{
		m_navigator[index].m_enabled = enabled;
	}
}
